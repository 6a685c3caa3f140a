using UnityEngine;

public class Cybenix_Extension : MonoBehaviour
{
	private static Cybenix_Extension instance;

	private Scene_MainMenu scene_MainMenu;

	private Scene_CharSelect scene_CharSelect;

	private Scene_GetCoin scene_GetCoin;

	private Scene_GarbSelect scene_GarbSelect;

	private Scene_AcceSelect scene_AcceSelect;

	public static Cybenix_Extension Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		if (instance != null)
		{
			return;
		}
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	// Each scene calls this at its start: find the scene's script.
	public void Start()
	{
		scene_MainMenu = FindObjectOfType<Scene_MainMenu>();
		scene_CharSelect = FindObjectOfType<Scene_CharSelect>();
		scene_GetCoin = FindObjectOfType<Scene_GetCoin>();
		scene_GarbSelect = FindObjectOfType<Scene_GarbSelect>();
		scene_AcceSelect = FindObjectOfType<Scene_AcceSelect>();
	}

	// After a purchase: the loaded scene shows what was bought.
	public void PurchaseResult()
	{
		if (scene_MainMenu)
		{
			scene_MainMenu.UpdateData();
		}
		if (scene_CharSelect)
		{
			scene_CharSelect.UpdateData();
		}
		if (scene_GetCoin)
		{
			scene_GetCoin.UpdateData();
		}
		if (scene_GarbSelect)
		{
			scene_GarbSelect.UpdateData();
		}
		if (scene_AcceSelect)
		{
			scene_AcceSelect.UpdateData();
		}
	}

	// After the messenger link: the character chosen in CharSelect is unlocked.
	public void FreeUnlock()
	{
		if (scene_CharSelect)
		{
			scene_CharSelect.FreeUnlock();
		}
	}
}
