/*
 * Shows the coin balance and offers five coin packs, each of which only hands a purchase request
 * to IAPManager, plus a home button that loads the scene name stored in GameData.prevScene. Start
 * animates the home button and coin display in and fills the label once, so a new balance appears
 * only when UpdateData runs again. The top-bar handler toggles the home button in and out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Scene_GetCoin : MonoBehaviour
{

    public GAngui btnHome;
    public GAngui spCoin;
    public GAngui spBG;
    public UILabel lblCoin;

    void Awake()
    {
        if (this.enabled)
        {
            GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;
            GUIAnimSystemNGUI.Instance.m_GUISpeed = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (Cybenix_Extension.Instance)
        {
            Cybenix_Extension.Instance.Start();
        }

        btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        spCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        UpdateData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateData()
    {
        lblCoin.text = GameData.Instance.coin.ToString();
    }

    /// <summary>
    /// Loads the scene name stored in GameData.prevScene; Scene_GarbSelect.OnButtonGetCoin sets it
    /// before loading this scene.
    /// </summary>
    public void OnButtonHome()
    {
        SceneManager.LoadScene(GameData.Instance.prevScene);
    }
    public void OnButtonGetCoin()
    {
        // Reloads this scene without touching prevScene, so home still returns to the earlier
        // scene.
        SceneManager.LoadScene("GetCoin");
    }

    public void OnSomeCoin()
    {
        // Each pack handler only starts the named IAPManager purchase; coins are not credited in
        // this class.
        IAPManager.Instance.Buy140Coins();
    }

    public void OnPackOfCoin()
    {        
        IAPManager.Instance.Buy410Coins();
    }
    public void OnBunchOfCoin()
    {
        IAPManager.Instance.Buy900Coins();
    }
    public void OnCashOfCoin()
    {
        IAPManager.Instance.Buy2000Coins();
    }
    public void OnTonsOfCoin()
    {
        IAPManager.Instance.Buy10000Coins();
    }

    #region="Left Bar"

    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
    {
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);
    }

    public void OnButton_LeftBar()
    {

    }

    void ToggleLeftBar()
    {

    }
    #endregion
    /// <summary>
    /// Flipped on each top-bar press; true means the home button's last move was MoveOut.
    /// </summary>
    bool m_TopBar_IsOn = false;

    #region="Top Bar"
    /// <summary>
    /// Disables the home button for 0.1 seconds and toggles it; two presses bring it back to where
    /// it started.
    /// </summary>
    public void OnButton_TopBar()
    {
        StartCoroutine(DisableButtonForSeconds(btnHome.gameObject));
        ToggleTopBar();
    }

    void ToggleTopBar()
    {
        m_TopBar_IsOn = !m_TopBar_IsOn;

        if (m_TopBar_IsOn)
        {            
            btnHome.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {            
            btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    #endregion

    #region="Bottom Bar"
    public void OnButton_BottomBar()
    {

    }

    void ToggleBottomBar()
    {

    }
    #endregion

    #region="Right Bar"
    public void OnButton_RightBar()
    {

    }

    void ToggleRightBar()
    {

    }
    #endregion
    
}
