/*
 * Drives the main menu scene. Awake turns off the animation system's automatic animation, so Start
 * can slide each widget in itself after starting the music and applying any stored unlock-all
 * state. The button handlers load other scenes, show an ad or call the purchase routines. Four bar
 * handlers each flip a private flag and slide a group of widgets out or back in, and a coroutine
 * blocks one widget's button for 0.1 s while that happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_MainMenu : MonoBehaviour
{
	/// <summary>
	/// These widget references are assigned in the Inspector, and Start moves every one of them in,
	/// so an unassigned one fails there.
	/// </summary>
	public GAngui spCharacter;
	public GAngui spLogo;
	public GAngui spBG;
	public GAngui btnAudio;
	public GAngui btnPlay;
	public GAngui btnRestore;
	public GAngui btnMore;
	public GAngui btnUnlockAll;
	public GAngui btnGallery;

	/// <summary>
	/// Each flag is true while its bar's widgets are moved out. All start false, which matches
	/// Start leaving every widget on screen.
	/// </summary>
	bool m_LeftBar_IsOn = false;
	bool m_TopBar_IsOn = false;
	bool m_BottomBar_IsOn = false;
	bool m_RightBar_IsOn = false;


// Use this for initialization
void Awake()
{
	// Awake runs even on a disabled component, so this check keeps a disabled menu from changing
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
		// Unity object truthiness skips the extension's Start when no instance exists. The music
		// call below has no such check.
		if (Cybenix_Extension.Instance)
		{
			Cybenix_Extension.Instance.Start();
		}
		Cybenix_MusicControl.Instance.PlayMainMusic();

		// UpdateData runs before the move-in calls, so an already owned unlock-all button is
		// deactivated before it would animate.
		UpdateData();

		spCharacter.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		spLogo.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnAudio.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnPlay.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnRestore.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnMore.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnUnlockAll.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
		btnGallery.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

	}

	// Update is called once per frame
	void Update()
	{
		// Pressing T saves a screenshot at four times the screen resolution.
		if (Input.GetKeyDown(KeyCode.T))
			ScreenCapture.CaptureScreenshot("Screenshot.png", 4);
	}


	#region Public Methods

	/// <summary>
	/// This is public so it can run again later: when GameData reports unlock-all, it hides the
	/// purchase button and applies the unlock.
	/// </summary>
	public void UpdateData()
	{
		if (GameData.Instance.unlockAll)
		{
			btnUnlockAll.gameObject.SetActive(false);
			GameData.Instance.UnlockAll();
		}
	}

	#endregion

	#region Events Methods
	public void OnButtonPlay()
	{
		AdsManager.Instance.showAdmob();
		SceneManager.LoadScene("CharSelect");
	}
	public void OnButtonRestore()
	{
		IAPManager.Instance.RestorePurchases();
	}
	public void OnButtonShowAds()
	{
		AdsManager.Instance.showAdmob();
	}
	public void OnButtonUnlockAll()
	{
		IAPManager.Instance.BuyUnlockAll();
	}
	public void OnButtonGallery()
	{
		SceneManager.LoadScene("Gallery");
	}
	public void OnButtonAudio()
	{
		Cybenix_MusicControl.Instance.ToggleMusic();
	}
	#endregion

	#region Event Handle BackGround Buttons
	/// <summary>
	/// The button on GO is off while this waits DisableTime seconds of scaled time (0.1 s by
	/// default), and then it is turned back on.
	/// </summary>
	IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
	{
		GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);	//set to use function
		yield return new WaitForSeconds(DisableTime);
		GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);	//set to use function
	}

	public void OnButton_LeftBar() {

		StartCoroutine(DisableButtonForSeconds(btnPlay.gameObject));
		ToggleLeftBar();
	}

	private void ToggleLeftBar() {

		// The flag flips first, so the first press (false to true) moves the widget out and the
		// second press brings it back.
		m_LeftBar_IsOn = !m_LeftBar_IsOn;

		if (m_LeftBar_IsOn) {
			btnRestore.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		} else {
			btnRestore.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		}
	}
	public void OnButton_TopBar() {

		StartCoroutine(DisableButtonForSeconds(spLogo.gameObject));
		ToggleTopBar();
	}
	private void ToggleTopBar() {

		m_TopBar_IsOn = !m_TopBar_IsOn;

		if (m_TopBar_IsOn) {
			spLogo.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		} else {
			spLogo.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		}
	}
	public void OnButton_BottomBar() {

		StartCoroutine(DisableButtonForSeconds(spLogo.gameObject));
		ToggleBottomBar();
	}
	private void ToggleBottomBar() {

		m_BottomBar_IsOn = !m_BottomBar_IsOn;

		if (m_BottomBar_IsOn) {
			// The three bottom widgets move together, so they stay in step with the one
			// m_BottomBar_IsOn flag.
			btnMore.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
			btnUnlockAll.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
			btnGallery.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		} else {
			btnMore.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
			btnUnlockAll.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
			btnGallery.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		}
	}
	public void OnButton_RightBar() {

		StartCoroutine(DisableButtonForSeconds(btnPlay.gameObject));
		ToggleRightBar();
	}
	private void ToggleRightBar() {

		m_RightBar_IsOn = !m_RightBar_IsOn;

		if (m_RightBar_IsOn) {
			btnPlay.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		} else {
			btnPlay.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		}
	}

	#endregion
}
