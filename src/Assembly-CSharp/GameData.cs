/*
 * Persistent singleton that holds the coin total, unlock flags, per-item unlock arrays, shop
 * prices and the outfit currently being edited, and mirrors part of this to PlayerPrefs. Only the
 * first instance's Awake loads the prefs and then saves them straight back, which writes defaults
 * such as 1000 coins on first run. If the stored unlock-everything flag is set, it then applies
 * UnlockAll. SaveData stores the current outfit as a new numbered hero, and LoadData(id) reads
 * hero id+1 back into the existing objects' names and the extra-decoration lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameData : MonoBehaviour
{
	/// <summary>
	/// Outfit pieces written by SaveData and overwritten by name in LoadData.
	/// </summary>
	public Character tCharacter;

	public Character tCharacterOrg;

	public Other tOther;

	public string prevScene;

	/// <summary>
	/// Defaults to 1000 when no "coin" key is stored yet.
	/// </summary>
	public int coin;

	public bool unlockAll;

	public bool unlockDress;

	public bool unlockShirt;

	public bool unlockPant;

	public bool unlockShoe;

	public bool unlockBag;

	public bool unlockNecklace;

	public bool unlockHair;

	public bool unlockExtra;

	/// <summary>
	/// Persisted per index under "charUnLock0", "charUnLock1" and so on, with the first two
	/// unlocked by default. The other item arrays are only set in memory by UnlockAll.
	/// </summary>
	public bool[] charUnLock;

	public bool[] dressUnlock;

	public bool[] shirtUnlock;

	public bool[] pantUnlock;

	public bool[] shoeUnlock;

	public bool[] bagUnlock;

	public bool[] necklaceUnlock;

	public bool[] hairUnlock;

	public bool[] extraUnlock;

	public bool useFreeLock;

	/// <summary>
	/// Count of saved heroes, and also the number used in the newest hero's keys.
	/// </summary>
	public int numOfHero;

	public int price_Hero;

	public int price_Dress;

	public int price_Shirt;

	public int price_Pant;

	public int price_Shoe;

	public int price_Hair;

	public int price_Bag;

	public int price_Necklace;

	public int price_Extra;

	private static GameData instance;

	protected GameData()
	{
	}

	public static GameData Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// A second GameData returns here without destroying itself, and Instance stays on the
		// first one.
		if (instance != null)
		{
			return;
		}
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		LoadDataFromPP();
		// Saving right after loading writes any defaults back, so keys such as "coin" exist from
		// the first launch onward.
		SaveDataToPP();
		if (unlockAll)
		{
			UnlockAll();
		}
	}

	public void LoadDataFromPP()
	{
		coin = PlayerPrefs.GetInt("coin", 1000);
		unlockAll = PlayerPrefs.GetInt("unlockAll") != 0;
		useFreeLock = PlayerPrefs.GetInt("useFreeLock") != 0;
		numOfHero = PlayerPrefs.GetInt("numOfHero");
		// Indices 0 and 1 default to unlocked; every later index defaults to locked.
		LoadDataFunc(charUnLock, "charUnLock", 2);
		unlockDress = PlayerPrefs.GetInt("unlockDress") != 0;
		unlockShirt = PlayerPrefs.GetInt("unlockShirt") != 0;
		unlockPant = PlayerPrefs.GetInt("unlockPant") != 0;
		unlockShoe = PlayerPrefs.GetInt("unlockShoe") != 0;
		unlockBag = PlayerPrefs.GetInt("unlockBag") != 0;
		unlockNecklace = PlayerPrefs.GetInt("unlockNecklace") != 0;
		unlockHair = PlayerPrefs.GetInt("unlockHair") != 0;
		unlockExtra = PlayerPrefs.GetInt("unlockExtra") != 0;
	}

	public void SaveDataToPP()
	{
		PlayerPrefs.SetInt("coin", coin);
		PlayerPrefs.SetInt("unlockAll", unlockAll ? 1 : 0);
		PlayerPrefs.SetInt("useFreeLock", useFreeLock ? 1 : 0);
		PlayerPrefs.SetInt("numOfHero", numOfHero);
		SaveDataFunc(charUnLock, "charUnLock");
		PlayerPrefs.SetInt("unlockDress", unlockDress ? 1 : 0);
		PlayerPrefs.SetInt("unlockShirt", unlockShirt ? 1 : 0);
		PlayerPrefs.SetInt("unlockPant", unlockPant ? 1 : 0);
		PlayerPrefs.SetInt("unlockShoe", unlockShoe ? 1 : 0);
		PlayerPrefs.SetInt("unlockBag", unlockBag ? 1 : 0);
		PlayerPrefs.SetInt("unlockNecklace", unlockNecklace ? 1 : 0);
		PlayerPrefs.SetInt("unlockHair", unlockHair ? 1 : 0);
		PlayerPrefs.SetInt("unlockExtra", unlockExtra ? 1 : 0);
	}

	public void UnlockAll()
	{
		// Writes every flag as 1 but leaves the coin total and hero count at their current values.
		PlayerPrefs.SetInt("coin", coin);
		PlayerPrefs.SetInt("unlockAll", 1);
		PlayerPrefs.SetInt("useFreeLock", 1);
		PlayerPrefs.SetInt("numOfHero", numOfHero);
		// Only the character array is also persisted; the item arrays below change in memory only.
		SaveDataByVal(charUnLock, "charUnLock", 1);
		PlayerPrefs.SetInt("unlockDress", 1);
		PlayerPrefs.SetInt("unlockShirt", 1);
		PlayerPrefs.SetInt("unlockPant", 1);
		PlayerPrefs.SetInt("unlockShoe", 1);
		PlayerPrefs.SetInt("unlockBag", 1);
		PlayerPrefs.SetInt("unlockNecklace", 1);
		PlayerPrefs.SetInt("unlockHair", 1);
		PlayerPrefs.SetInt("unlockExtra", 1);
		unlockAll = true;
		useFreeLock = true;
		unlockDress = true;
		unlockShirt = true;
		unlockPant = true;
		unlockShoe = true;
		unlockBag = true;
		unlockNecklace = true;
		unlockHair = true;
		unlockExtra = true;
		for (int i = 0; i < dressUnlock.Length; i++)
		{
			dressUnlock[i] = true;
		}
		for (int i = 0; i < shirtUnlock.Length; i++)
		{
			shirtUnlock[i] = true;
		}
		for (int i = 0; i < pantUnlock.Length; i++)
		{
			pantUnlock[i] = true;
		}
		for (int i = 0; i < shoeUnlock.Length; i++)
		{
			shoeUnlock[i] = true;
		}
		for (int i = 0; i < bagUnlock.Length; i++)
		{
			bagUnlock[i] = true;
		}
		for (int i = 0; i < necklaceUnlock.Length; i++)
		{
			necklaceUnlock[i] = true;
		}
		for (int i = 0; i < hairUnlock.Length; i++)
		{
			hairUnlock[i] = true;
		}
		for (int i = 0; i < extraUnlock.Length; i++)
		{
			extraUnlock[i] = true;
		}
	}

	/// <summary>
	/// Reads one int per index under name+index, using 1 as the default below defaultUnlock and 0
	/// otherwise. For example, with length 4 and defaultUnlock 2, missing keys give true, true,
	/// false, false.
	/// </summary>
	private void LoadDataFunc(bool[] gd, string name, int defaultUnlock)
	{
		for (int i = 0; i < gd.Length; i++)
		{
			if (i < defaultUnlock)
			{
				gd[i] = PlayerPrefs.GetInt(name + i, 1) != 0;
			}
			else
			{
				gd[i] = PlayerPrefs.GetInt(name + i, 0) != 0;
			}
		}
	}

	private void SaveDataFunc(bool[] gd, string name)
	{
		for (int i = 0; i < gd.Length; i++)
		{
			PlayerPrefs.SetInt(name + i, gd[i] ? 1 : 0);
		}
	}

	private void SaveDataByVal(bool[] gd, string name, int flag)
	{
		for (int i = 0; i < gd.Length; i++)
		{
			PlayerPrefs.SetInt(name + i, flag);
			// Sets every entry to true whatever flag is written to PlayerPrefs.
			gd[i] = true;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// LoadData appends to these lists, so they must be reset here first or entries from an earlier
	/// load remain.
	/// </summary>
	public void InitExtra()
	{
		tOther.EXTRA = new List<GameObject>();
		tOther.EXTRA_SP = new List<Sprite>();
		tOther.EXTRA_POS = new List<Vector3>();
	}

	public void SaveData()
	{
		// The count is raised before the keys are written, so heroes are numbered from 1. With two
		// saved, the new keys end in 3, such as "BODY3".
		numOfHero++;
		PlayerPrefs.SetInt("numOfHero", numOfHero);
		// Uses Unity's object truth test, so a missing or destroyed slot writes no key for this
		// hero.
		if (tCharacter.BODY)
		{
			PlayerPrefs.SetString("BODY" + numOfHero, tCharacter.BODY.name);
		}
		if (tCharacter.DRESS)
		{
			PlayerPrefs.SetString("DRESS" + numOfHero, tCharacter.DRESS.name);
		}
		if (tCharacter.PANT)
		{
			PlayerPrefs.SetString("PANT" + numOfHero, tCharacter.PANT.name);
		}
		if (tCharacter.SHOE)
		{
			PlayerPrefs.SetString("SHOE" + numOfHero, tCharacter.SHOE.name);
		}
		if (tCharacter.SHIRT)
		{
			PlayerPrefs.SetString("SHIRT" + numOfHero, tCharacter.SHIRT.name);
		}
		if (tCharacter.NECKLACE)
		{
			PlayerPrefs.SetString("NECKLACE" + numOfHero, tCharacter.NECKLACE.name);
		}
		if (tCharacter.BAG)
		{
			PlayerPrefs.SetString("BAG" + numOfHero, tCharacter.BAG.name);
		}
		if (tCharacter.HAIR)
		{
			PlayerPrefs.SetString("HAIR" + numOfHero, tCharacter.HAIR.name);
		}
		if (tOther.BG)
		{
			PlayerPrefs.SetString("BG" + numOfHero, tOther.BG.name);
		}
		if (tOther.EXTRA_SP.Count > 0)
		{
			// Positions are read by the same index as sprites, so EXTRA_POS needs at least as many
			// entries as EXTRA_SP. Keys look like "EXTRA_SP3_ID_0".
			PlayerPrefs.SetInt("EXTRA_CT" + numOfHero, tOther.EXTRA_SP.Count);
			for (int i = 0; i < tOther.EXTRA_SP.Count; i++)
			{
				PlayerPrefs.SetString("EXTRA_SP" + numOfHero + "_ID_" + i, tOther.EXTRA_SP[i].name);
				PlayerPrefs.SetFloat("EXTRA_POSX" + numOfHero + "_ID_" + i, tOther.EXTRA_POS[i].x);
				PlayerPrefs.SetFloat("EXTRA_POSY" + numOfHero + "_ID_" + i, tOther.EXTRA_POS[i].y);
				PlayerPrefs.SetFloat("EXTRA_POSZ" + numOfHero + "_ID_" + i, tOther.EXTRA_POS[i].z);
			}
		}
	}

	/// <summary>
	/// Takes a zero-based id, so id 0 reads hero 1. Only the names of the existing objects are
	/// replaced; the objects themselves stay the same.
	/// </summary>
	public void LoadData(int id)
	{
		int heroNum = id + 1;
		if (tCharacter.BODY)
		{
			tCharacter.BODY.name = PlayerPrefs.GetString("BODY" + heroNum);
		}
		if (tCharacter.DRESS)
		{
			tCharacter.DRESS.name = PlayerPrefs.GetString("DRESS" + heroNum);
		}
		if (tCharacter.PANT)
		{
			tCharacter.PANT.name = PlayerPrefs.GetString("PANT" + heroNum);
		}
		if (tCharacter.SHOE)
		{
			tCharacter.SHOE.name = PlayerPrefs.GetString("SHOE" + heroNum);
		}
		if (tCharacter.SHIRT)
		{
			tCharacter.SHIRT.name = PlayerPrefs.GetString("SHIRT" + heroNum);
		}
		if (tCharacter.NECKLACE)
		{
			tCharacter.NECKLACE.name = PlayerPrefs.GetString("NECKLACE" + heroNum);
		}
		if (tCharacter.BAG)
		{
			tCharacter.BAG.name = PlayerPrefs.GetString("BAG" + heroNum);
		}
		if (tCharacter.HAIR)
		{
			tCharacter.HAIR.name = PlayerPrefs.GetString("HAIR" + heroNum);
		}
		if (tOther.BG)
		{
			tOther.BG.name = PlayerPrefs.GetString("BG" + heroNum);
		}
		// A missing EXTRA_CT key gives 0, so the loop is skipped. The count is re-read from
		// PlayerPrefs on each pass.
		for (int i = 0; i < PlayerPrefs.GetInt("EXTRA_CT" + heroNum); i++)
		{
			// Sprites are loaded by their stored name from Resources under "Deco/extrass/", and a
			// name that is not found adds null.
			tOther.EXTRA_SP.Add(Resources.Load<Sprite>("Deco/extrass/" + PlayerPrefs.GetString("EXTRA_SP" + heroNum + "_ID_" + i)));
			tOther.EXTRA_POS.Add(new Vector3(PlayerPrefs.GetFloat("EXTRA_POSX" + heroNum + "_ID_" + i), PlayerPrefs.GetFloat("EXTRA_POSY" + heroNum + "_ID_" + i), PlayerPrefs.GetFloat("EXTRA_POSZ" + heroNum + "_ID_" + i)));
		}
	}
}
