/*
 * Runs the character-selection screen. It shows the coin count and hides the lock overlays of
 * characters that GameData marks as unlocked. A chosen character is unlocked by spending coins,
 * or, when coins fall short, by starting an in-app purchase for that slot. tmpSelID carries the
 * slot picked by OnShowPopup or OnButtonFreeUnlock into OnButtonUnlock or FreeUnlock, and hiding
 * either popup resets it to -1. Unlocks go both to GameData and to PlayerPrefs. The home and coin
 * buttons slide in on Start and slide out or back in each time the top bar is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene_CharSelect : MonoBehaviour
{
    public GameObject popupUnlock;
    public GameObject popupFreeUnlock;

    public GAngui btnHome;

    public GAngui btnCoin;

    public GAngui spBG;

    public UILabel lblCoin;

    /// <summary>
    /// Starts false, so the first ToggleTopBar call moves the buttons out.
    /// </summary>
    bool m_TopBar_IsOn;
    /// <summary>
    /// Selected character slot, used as an index into charUnLock, objLock and objFreeLock; -1 means
    /// nothing is selected, and both unlock paths do nothing in that state.
    /// </summary>
    int tmpSelID = -1;

    /// <summary>
    /// Indexed by the same character id as GameData.Instance.charUnLock; UpdateData walks
    /// charUnLock's length, so both arrays need at least that many entries.
    /// </summary>
    public GameObject[] objLock;
    public GameObject[] objFreeLock;

    void Awake()
    {
        // Awake runs even when this component is disabled on an active object, so the check keeps
        // a disabled copy from changing the shared animation settings.
        if (this.enabled == true)
        {
            GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;

            GUIAnimSystemNGUI.Instance.m_GUISpeed = 1f;
        }
    }

    // Use this for initialization
    void Start () {
        if(Cybenix_Extension.Instance)
        {
            Cybenix_Extension.Instance.Start();
        }

        btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        UpdateData();
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void UpdateData()
    {
        lblCoin.text = GameData.Instance.coin.ToString();

        // The unlockAll branch runs before the loop, so the loop sees any charUnLock changes that
        // UnlockAll makes.
        if(GameData.Instance.unlockAll)
        {
            OnHidePopup();
            GameData.Instance.UnlockAll();
        }

        for(int i = 0; i < GameData.Instance.charUnLock.Length; i++)
        {
            // Only unlocked slots are touched, and their overlays are hidden; locked slots keep
            // their scene state. With charUnLock {true, false}, objLock[0] is hidden and
            // objLock[1] is left as is.
            if (GameData.Instance.charUnLock[i])
            {
                objLock[i].SetActive(!GameData.Instance.charUnLock[i]);
                objFreeLock[i].SetActive(!GameData.Instance.charUnLock[i]);
            }
        }

        // Once the free unlock has been used, every free-lock overlay is hidden, including those
        // of still-locked characters.
        if(GameData.Instance.useFreeLock)
        {
            for(int i = 0; i < objFreeLock.Length; i++)
            {
                objFreeLock[i].SetActive(false);
            }
        }

    }

    public void OnButtonHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void OnButtonGetCoin()
    {
        GameData.Instance.prevScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("GetCoin");
    }

    public void OnButtonSelect()
    {
        SceneManager.LoadScene("GarbSelect");
    }

    public void OnShowPopup(int id)
    {
        // The id stays in tmpSelID until a popup is hidden.
        popupUnlock.SetActive(true);
        tmpSelID = id;
    }

    public void OnHidePopup()
    {
        popupUnlock.SetActive(false);
        // Clearing the selection keeps a later unlock from acting on an old slot.
        tmpSelID = -1;
    }

    public void OnButtonUnlock()
    {
        if (tmpSelID != -1)
        {
            // Equal coins are enough: with coin 300 and price_Hero 300, coin becomes 0.
            if( GameData.Instance.coin >= GameData.Instance.price_Hero )
            {
                GameData.Instance.coin -= GameData.Instance.price_Hero;

                PlayerPrefs.SetInt("coin", GameData.Instance.coin);

                // The key joins the prefix and the slot, so slot 3 is saved as "charUnLock3".
                PlayerPrefs.SetInt("charUnLock" + tmpSelID, 1);

                GameData.Instance.charUnLock[tmpSelID] = true;

                objFreeLock[tmpSelID].SetActive(false);

                objLock[tmpSelID].SetActive(!GameData.Instance.charUnLock[tmpSelID]);

                // Refreshes the coin label after the deduction.
                UpdateData();

                // Runs last because it resets tmpSelID, which the lines above use as an index.
                OnHidePopup();
            }
            else
            {
                // Slot id maps to purchase number id + 1, so slot 2 calls BuyUnlockChar3. Slots 0,
                // 1 and anything above 7 start no purchase, and the slot is not marked unlocked
                // here.
                switch (tmpSelID)
                {
                    case 2:
                        IAPManager.Instance.BuyUnlockChar3();
                        break;
                    case 3:
                        IAPManager.Instance.BuyUnlockChar4();
                        break;
                    case 4:
                        IAPManager.Instance.BuyUnlockChar5();
                        break;
                    case 5:
                        IAPManager.Instance.BuyUnlockChar6();
                        break;
                    case 6:
                        IAPManager.Instance.BuyUnlockChar7();
                        break;
                    case 7:
                        IAPManager.Instance.BuyUnlockChar8();
                        break;
                    default:
                        break;
                }

                OnHidePopup();
            }
        }
    }

    public void OnButtonUnlockAll()
    {
        // The popup closes right after the purchase is started; UpdateData handles GameData's
        // unlockAll flag when it next runs.
        IAPManager.Instance.BuyUnlockAll();

        OnButtonClosePopup();
    }
    
    public void OnButtonClosePopup()
    {
        OnHidePopup();
    }

    public void OnShowPopupFreeLock(int id)
    {
    }

    public void OnHidePopupFreeLock()
    {
        popupFreeUnlock.SetActive(false);

        // Shares tmpSelID with the coin popup, so closing either one clears the selection.
        tmpSelID = -1;
    }

    public void OnButtonFreeUnlock(TempID tempID)
    {
        popupFreeUnlock.SetActive(true);

        // The TempID component supplies the slot, which FreeUnlock then uses.
        tmpSelID = tempID.id;

        OnShowPopupFreeLock(tempID.id);
    }

    public void OnButtonFreeUnlockNo()
    {
        OnHidePopupFreeLock();
    }

    public void OnButtonFreeUnlockYes()
    {
        Cybenix_ConfigJson.GotoManyChat();

        // Hiding the popup here also sets tmpSelID back to -1.
        OnHidePopupFreeLock();
    }

    /// <summary>
    /// Unlocks the selected slot without spending coins, saves it, and sets useFreeLock in GameData
    /// and PlayerPrefs. It then hides every free-lock overlay.
    /// </summary>
    public void FreeUnlock()
    {
        if(tmpSelID != -1)
        {
            GameData.Instance.charUnLock[tmpSelID] = true;

            objLock[tmpSelID].SetActive(!GameData.Instance.charUnLock[tmpSelID]);

            PlayerPrefs.SetInt("charUnLock" + tmpSelID, 1);

            GameData.Instance.useFreeLock = true;

            PlayerPrefs.SetInt("useFreeLock", 1);

            if (GameData.Instance.useFreeLock)
            {
                for (int i = 0; i < objFreeLock.Length; i++)
                {
                    objFreeLock[i].SetActive(false);
                }
            }

            OnHidePopupFreeLock();
        }
    }

    /// <summary>
    /// Disables the button, waits DisableTime seconds, then enables it again; it must be started
    /// with StartCoroutine.
    /// </summary>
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

    public void OnButton_TopBar()
    {
        // Both buttons stay untappable for 0.1 s while their move starts.
        StartCoroutine(DisableButtonForSeconds(btnHome.gameObject, 0.1f));
        StartCoroutine(DisableButtonForSeconds(btnCoin.gameObject, 0.1f));

        ToggleTopBar();
    }

    void ToggleTopBar()
    {
        m_TopBar_IsOn = !m_TopBar_IsOn;

        if (m_TopBar_IsOn)
        {
            btnHome.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            btnCoin.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            btnCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    public void OnButton_BottomBar()
    {
    }

    void ToggleBottomBar()
    {
    }

    public void OnButton_RightBar()
    {
    }

    void ToggleRightBar()
    {
    }
}
