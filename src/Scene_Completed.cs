/*
 * Shows the finished character. Start plays music, slides the four buttons in, then rebuilds the
 * background, the extra decorations and the outfit layers from GameData.Instance.tOther and
 * tCharacter, reloading each sprite from Resources by name. The save popup stores the look either
 * in the in-game gallery through GameData.SaveData or in the device photos through a
 * NativeToolkitData screenshot, then shows a confirmation panel. The share popup offers email. The
 * buttons are hidden while the screenshot is taken and come back one frame later through a
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene_Completed : MonoBehaviour
{
    public GameObject spBody;
    public GameObject spDress;
    public GameObject spPant;
    public GameObject spShoe;
    public GameObject spShirt;
    public GameObject spNecklace;
    public GameObject spBag;
    public GameObject spHair;

    public GameObject spBG;
    public GameObject pfExtra;
    public GameObject anchorCenter;

    public GAngui btnBack;
    public GAngui btnHome;
    public GAngui btnSave;
    public GAngui btnShare;

    public GAngui pnPopup;
    public GAngui pnPopupConfirm;
    public UILabel lblConfirm;

    public GAngui pnPopupShare;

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
        Cybenix_MusicControl.Instance.PlayCompMusic();

        btnBack.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnSave.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnShare.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        InitOther();
        InitCharacter();
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void InitOther()
    {
        // The background is reloaded from Deco/bg by the stored sprite's name. With none stored,
        // bk1 is used and written back, so tOther.BG is set after this.
        if (GameData.Instance.tOther.BG)
        {
            spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/" + GameData.Instance.tOther.BG.name);
        }
        else
        {
            spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/bk1");
            GameData.Instance.tOther.BG = spBG.GetComponent<UI2DSprite>().sprite2D;
        }

        // EXTRA is emptied before the rebuild, so it refers only to the objects created below.
        // EXTRA_SP and EXTRA_POS are read by the same index, so EXTRA_POS needs at least as many
        // entries as EXTRA_SP.
        GameData.Instance.tOther.EXTRA.Clear();

        if (GameData.Instance.tOther.EXTRA_SP.Count > 0)
        {
            for (int i = 0; i < GameData.Instance.tOther.EXTRA_SP.Count; i++)
            {
                // The clone is parented under anchorCenter without keeping its world position; its
                // world position is then set from EXTRA_POS.
                GameObject ex = Instantiate(pfExtra, anchorCenter.transform, false);

                ex.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tOther.EXTRA_SP[i];

                ex.transform.position = GameData.Instance.tOther.EXTRA_POS[i];

                GameData.Instance.tOther.EXTRA.Add(ex);
            }
        }
    }

    public void InitCharacter()
    {
        // Each layer is loaded only when its slot is set; an unset slot keeps the sprite already
        // on that object. Each slot has its own folder: a DRESS named d2 loads "Deco/dresses/d2".
        if (GameData.Instance.tCharacter.BODY)
        {
            spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacter.BODY.name);
        }

        if (GameData.Instance.tCharacter.DRESS)
        {
            spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacter.DRESS.name);
        }

        if (GameData.Instance.tCharacter.PANT)
        {
            spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacter.PANT.name);
        }

        if (GameData.Instance.tCharacter.SHOE)
        {
            spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacter.SHOE.name);
        }

        if (GameData.Instance.tCharacter.SHIRT)
        {
            spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacter.SHIRT.name);
        }

        if (GameData.Instance.tCharacter.NECKLACE)
        {
            spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacter.NECKLACE.name);
        }

        if (GameData.Instance.tCharacter.BAG)
        {
            spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacter.BAG.name);
        }

        if (GameData.Instance.tCharacter.HAIR)
        {
            spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacter.HAIR.name);
        }
    }

    public void OnButtonBack()
    {
        SceneManager.LoadScene("AcceSelect");
    }

    public void OnButtonHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void OnButtonSave()
    {
        // With a zero delay, the popup's buttons are enabled again when the coroutine next
        // resumes.
        StartCoroutine(DisableButtonForSeconds(pnPopup.gameObject, 0f));

        Show_Popup();
    }

    public void OnButtonShare()
    {
        StartCoroutine(DisableButtonForSeconds(pnPopupShare.gameObject, 0f));

        Show_PopupShare();
    }

    void HideButton()
    {
        btnBack.gameObject.SetActive(false);
        btnHome.gameObject.SetActive(false);
        btnSave.gameObject.SetActive(false);
        btnShare.gameObject.SetActive(false);
    }

    void ShowButton()
    {
        btnBack.gameObject.SetActive(true);
        btnHome.gameObject.SetActive(true);
        btnSave.gameObject.SetActive(true);
        btnShare.gameObject.SetActive(true);
    }

    // The screenshot is taken at the end of the frame: the buttons come back in the next one.
    IEnumerator ShowButtonAfterCapture()
    {
        yield return null;
        ShowButton();
    }

    public void OnButtonSaveGallery()
    {
        // Saves to the in-game gallery, then swaps the save popup for the confirmation panel.
        GameData.Instance.SaveData();

        Hide_Popup();

        // The [b] tags are NGUI markup for bold, and \n breaks the line.
        lblConfirm.text = "[b]Yay![/b]\n\nYour Magic Strange Hero Is Saved!\nYou can find it in the Gallery!";

        Show_PopupConfirm();
    }

    public void OnButtonSavePhotos()
    {
        // Hide buttons before taking the screenshot

        HideButton();

        // Called while the buttons are hidden, so they stay out of the capture;
        // ShowButtonAfterCapture brings them back.
        NativeToolkitData.Instance.OnSaveScreenshotPress();

        StartCoroutine(ShowButtonAfterCapture());

        Hide_Popup();

        lblConfirm.text = "[b]Yay![/b]\n\nYour Magic Strange Hero Is Saved!\nYou can find it in the Photo Album!";

        Show_PopupConfirm();
    }

    public void OnButtonCancel()
    {
        Hide_Popup();
    }

    public void OnButtonOK()
    {
        Hide_PopupConfirm();
    }

    void Show_Popup()
    {
        pnPopup.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    void Hide_Popup()
    {
        pnPopup.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    void Show_PopupConfirm()
    {
        pnPopupConfirm.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    void Hide_PopupConfirm()
    {
        pnPopupConfirm.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    void Show_PopupShare()
    {
        pnPopupShare.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    void Hide_PopupShare()
    {
        pnPopupShare.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
    }

    public void OnButtonFacebook()
    {
        // Only closes the share popup; nothing is shared here.
        Hide_PopupShare();
    }

    public void OnButtonEmail()
    {
        // The email share is started before the popup closes.
        NativeToolkitData.Instance.OnEmailSharePress();

        Hide_PopupShare();
    }

    public void OnButtonCancelShare()
    {
        Hide_PopupShare();
    }

    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
    {
        // Disables the object's button, waits DisableTime seconds, then enables it again.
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
    }

    void ToggleTopBar()
    {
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
