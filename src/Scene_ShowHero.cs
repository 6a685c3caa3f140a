/*
 * Shows the finished dressed character. Start plays music, slides in the four navigation buttons
 * and rebuilds the scene from GameData: the background and extra decorations first, then each
 * clothing layer, reloaded from Resources by the stored sprite's name. Save and share open popups
 * whose buttons either write GameData, take a screenshot with the navigation buttons hidden, or
 * start an email share. After a save, the confirmation popup slides in. The background-bar
 * handlers and Update have empty bodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_ShowHero : MonoBehaviour
{
	/// <summary>
	/// Each slot needs a UI2DSprite whose sprite InitCharacter replaces. A slot whose GameData
	/// entry is unset keeps the sprite the scene gave it.
	/// </summary>
	public GameObject spBody;
	public GameObject spDress;
	public GameObject spPant;
	public GameObject spShoe;
	public GameObject spShirt;
	public GameObject spNecklace;
	public GameObject spBag;
	public GameObject spHair;
	public GameObject spBG;
	/// <summary>
	/// This prefab is cloned once for each saved extra decoration and must carry a UI2DSprite.
	/// </summary>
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

// Use this for initialization
void Awake()
{
	// Awake runs on a disabled component too, so the check keeps a disabled scene from changing
	// the shared animation settings.
	if (this.enabled)
	{
		GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;	//Runtime turn auto animation off
		GUIAnimSystemNGUI.Instance.m_GUISpeed = 1.0f;
	}
}

	// Use this for initialization
	void Start()
	{
		Cybenix_MusicControl.Instance.PlayCompMusic();

		btnBack.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnSave.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnShare.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);


		//add character deco
		InitOther();
		// InitOther runs first because it also writes a default background back to GameData and
		// rebuilds the EXTRA list.
		InitCharacter();
	}
	// Update is called once per frame
	void Update()
	{

	}

	public void InitOther()
	{

		// bg
		if (GameData.Instance.tOther.BG)
			spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/" + GameData.Instance.tOther.BG.name);
		else
		{
			// With no saved background, bk1 is shown and written back to GameData, so later saves
			// carry it.
			spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/bk1");
			GameData.Instance.tOther.BG = spBG.GetComponent<UI2DSprite>().sprite2D;
		}

		// Clearing first means EXTRA ends up with exactly one entry for each object instantiated
		// below.
		GameData.Instance.tOther.EXTRA.Clear();
		//extra
		if (GameData.Instance.tOther.EXTRA_SP.Count > 0)
		{
			// EXTRA_SP and EXTRA_POS are parallel lists read with the same index. EXTRA_POS needs
			// at least as many entries as EXTRA_SP, or the loop throws.
			for (int i = 0; i < GameData.Instance.tOther.EXTRA_SP.Count; i++)
			{
				// The item is parented under anchorCenter, and its world position is then set to
				// the saved value, so it appears where it was stored whatever the parent's offset.
				GameObject item = Instantiate(pfExtra, anchorCenter.transform, false);
				item.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tOther.EXTRA_SP[i];
				item.transform.position = GameData.Instance.tOther.EXTRA_POS[i];
				GameData.Instance.tOther.EXTRA.Add(item);
			}
		}
	}
	public void InitCharacter()
	{
		// Every layer follows the same pattern: when the stored sprite is set, a sprite of that
		// name is loaded from the layer's own Deco subfolder.
		if (GameData.Instance.tCharacter.BODY)
			spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacter.BODY.name);

		if (GameData.Instance.tCharacter.DRESS)
			spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacter.DRESS.name);

		if (GameData.Instance.tCharacter.PANT)
			spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacter.PANT.name);

		if (GameData.Instance.tCharacter.SHOE)
			spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacter.SHOE.name);

		if (GameData.Instance.tCharacter.SHIRT)
			spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacter.SHIRT.name);

		if (GameData.Instance.tCharacter.NECKLACE)
			spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacter.NECKLACE.name);

		if (GameData.Instance.tCharacter.BAG)
			spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacter.BAG.name);

		if (GameData.Instance.tCharacter.HAIR)
			spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacter.HAIR.name);
	}
	#region Events Methods
	public void OnButtonBack()
	{
		SceneManager.LoadScene("Gallery");
	}
	public void OnButtonHome()
	{
		SceneManager.LoadScene("MainMenu");
	}
	public void OnButtonSave()
	{
		// Even with a 0 s wait, the popup's buttons stay disabled until at least the next frame,
		// because the coroutine yields once.
		StartCoroutine(DisableButtonForSeconds(pnPopup.gameObject, 0f));
		Show_Popup();
	}
	public void OnButtonShare()
	{
		StartCoroutine(DisableButtonForSeconds(pnPopupShare.gameObject, 0f));
		Show_PopupShare();
	}
	/// <summary>
	/// Deactivating the four navigation buttons keeps them out of the screenshot.
	/// </summary>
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
		// GameData is saved before the popups swap. The label is set before the confirm popup
		// moves in, so the popup appears with the right message.
		GameData.Instance.SaveData();
		Hide_Popup();
		lblConfirm.text = "[b]Yay![/b]\n\nYour Magic Strange Hero Is Saved!\nYou can find it in the Gallery!";
		Show_PopupConfirm();
	}
	public void OnButtonSavePhotos()
	{
		// The order matters: hide, request the capture, then schedule the coroutine that brings
		// the buttons back one frame later.
		HideButton();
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
		// Popups only move in and out with SelfAndChildren, so each panel animates together with
		// its children, and nothing here deactivates them.
		pnPopup.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}

	void Hide_Popup()
	{
		pnPopup.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}
	void Show_PopupConfirm()
	{
		pnPopupConfirm.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}

	void Hide_PopupConfirm()
	{
		pnPopupConfirm.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}
	void Show_PopupShare()
	{
		pnPopupShare.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}

	void Hide_PopupShare()
	{
		pnPopupShare.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		//Enabled
	}
	public void OnButtonFacebook()
	{
		Hide_PopupShare();
	}
	public void OnButtonEmail()
	{
		// The email share is requested before the share popup slides out.
		NativeToolkitData.Instance.OnEmailSharePress();
		Hide_PopupShare();
	}
	public void OnButtonCancelShare()
	{
		Hide_PopupShare();
	}
	#endregion

	#region Event Handle BackGround Buttons
	/// <summary>
	/// This is the same helper as the main menu's: the button on GO is off for DisableTime seconds
	/// and then turned back on.
	/// </summary>
	IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
	{
		GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);	//set to use function
		yield return new WaitForSeconds(DisableTime);
		GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);	//set to use function
	}

	public void OnButton_LeftBar()
	{
	}
	private void ToggleLeftBar()
	{
	}
	public void OnButton_TopBar()
	{
	}
	private void ToggleTopBar()
	{
	}
	public void OnButton_BottomBar()
	{
	}
	private void ToggleBottomBar()
	{
	}
	public void OnButton_RightBar()
	{
	}
	private void ToggleRightBar()
	{
	}
	#endregion
}
