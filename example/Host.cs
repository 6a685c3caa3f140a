/*
 * Runs the game from typed commands. Start builds the kept managers and the hidden prefab holder
 * inside one EngineLoop.Build, so every field is set before any Awake, then queues MainMenu and
 * runs frames until nothing waits. Each later scene load calls BuildScene, which makes that
 * scene's scripts through Script, giving each public GameObject or component field a child of the
 * field's name. Command acts on the active scene's objects by name, reports failures on the
 * console and runs frames again so loads, Starts and coroutines settle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The engine's part: creates the kept managers once, builds each scene's objects as the scene holds them when it
// loads, runs the frames and takes typed commands. Everything else is the game's own code.
public class Host
{
	public const string Usage = "Commands: show, call <Method> [arg], tap <object> [n], drag <object> [n] <x> <y>, key <KeyCode>, quit";

	/// <summary>
	/// Child names of each character, on the prefab and on each CharSelect card; BuildCharSelect
	/// rebuilds four of them as "sp" plus a capitalised word, so they must keep that form.
	/// </summary>
	static readonly string[] Parts = { "spBody", "spDress", "spPant", "spShoe", "spShirt", "spNecklace", "spBag", "spHair" };

	// The config server's descriptor.
	public string DescriptorUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "config", "descriptor.json")).AbsoluteUri;

	// The game's id on the store, for the review link.
	public string AppId = "com.example.magicstrangehero";

	/// <summary>
	/// Set once by BuildPrefabs and handed to each new scene's scripts; they point into the hidden,
	/// kept Prefabs holder.
	/// </summary>
	GameObject gameData;
	GameObject pfChar;
	GameObject pfExtra;

	public void Run(TextReader input)
	{
		Start();
		string line;
		// Stops at end of input or at a line that trims to quit, which never reaches Command.
		while ((line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			Command(line);
		}
	}

	public void Start()
	{
		EngineLoop.SceneBuilder = BuildScene;
		EngineLoop.Build(() =>
		{
			// Nothing here keeps this holder: it survives the MainMenu load because
			// Cybenix_MusicControl's Awake marks its object kept.
			var managers = new GameObject("Managers");
			var ads = managers.AddComponent<AdsManager>();
			ads.AdmobAndroidInter = "interstitial";
			ads.adUnitId_Android = "rewarded-video";
			managers.AddComponent<IAPManager>();
			managers.AddComponent<Cybenix_Extension>();
			managers.AddComponent<AudioSource>();
			var music = managers.AddComponent<Cybenix_MusicControl>();
			music.mainMusic = new AudioClip { name = "MainMusic" };
			music.compMusic = new AudioClip { name = "CompletedMusic" };
			managers.AddComponent<Cybenix_ConfigJson>().DescriptorUrl = DescriptorUrl;
			Cybenix_ConfigJson.Id = AppId;
			BuildPrefabs();
		});
		// Only queues the load; RunUntilIdle's first frame builds MainMenu, and later ones run its
		// Starts and coroutines until idle or 10000 frames.
		SceneManager.LoadScene("MainMenu");
		EngineLoop.RunUntilIdle();
	}

	// Prefabs are not part of any scene: they wait, switched off, in a kept holder.
	void BuildPrefabs()
	{
		var prefabs = new GameObject("Prefabs");
		// Switched off first: inactive objects are never awoken and LiveComponents skips them, so
		// prefab scripts never wake, start or update.
		prefabs.SetActive(false);
		Object.DontDestroyOnLoad(prefabs);
		var data = (GameData)Child(prefabs, "GameData", typeof(GameData));
		data.charUnLock = new bool[8];
		data.dressUnlock = FirstTwoUnlocked();
		data.shirtUnlock = FirstTwoUnlocked();
		data.pantUnlock = FirstTwoUnlocked();
		data.shoeUnlock = FirstTwoUnlocked();
		data.bagUnlock = FirstTwoUnlocked();
		data.necklaceUnlock = FirstTwoUnlocked();
		data.hairUnlock = FirstTwoUnlocked();
		data.extraUnlock = FirstTwoUnlocked();
		gameData = data.gameObject;
		pfChar = Child(prefabs, "Character", typeof(Transform)).gameObject;
		foreach (var part in Parts)
		{
			Child(pfChar, part, typeof(UI2DSprite));
		}
		var body = pfChar.transform.Find("spBody").gameObject;
		body.AddComponent<TempID>();
		body.AddComponent<ItemDataShow>();
		body.AddComponent<UIButton>();
		pfExtra = Child(prefabs, "extra", typeof(UI2DSprite)).gameObject;
		pfExtra.AddComponent<UIDragObject>();
	}

	static bool[] FirstTwoUnlocked() => new[] { true, true, false, false };

	/// <summary>
	/// Called inside EngineLoop.Build once a queued load lands, after the old scene's unkept roots
	/// are destroyed; an unknown scene name gets only the GameDataObj.
	/// </summary>
	void BuildScene(string scene)
	{
		var data = new GameObject("GameDataObj").AddComponent<GameDataObj>();
		data.gameData = gameData;
		data.price_Hero = 500;
		data.price_Dress = data.price_Shirt = data.price_Pant = data.price_Shoe = 200;
		data.price_Hair = data.price_Bag = data.price_Necklace = data.price_Extra = 200;
		switch (scene)
		{
			case "MainMenu":
				Script<Scene_MainMenu>();
				var reward = Script<Cybenix_DailyReward>();
				reward.DailyRewardDlg.SetActive(false);
				// imgReward[k] and Reward[k] belong to day k + 1: index 2 is Reward\day3 and 150
				// coins.
				reward.imgReward = Enumerable.Range(1, 5).Select(day => Resources.Load<Sprite>("Reward\\day" + day)).ToArray();
				reward.Reward = new[] { 50, 100, 150, 200, 300 };
				new GameObject("Notif").AddComponent<Cybenix_Notif>();
				break;
			case "CharSelect":
				BuildCharSelect(Script<Scene_CharSelect>());
				break;
			case "GetCoin":
				Script<Scene_GetCoin>();
				break;
			case "GarbSelect":
				var garb = Script<Scene_GarbSelect>();
				garb.popupUnlock.SetActive(false);
				garb.objDressLock = Items(garb.svDress, garb.btnDress, ItemData.eTypeItem.DRESS, "dress");
				garb.objShirtLock = Items(garb.svShirt, garb.btnShirt, ItemData.eTypeItem.SHIRT, "shirt");
				garb.objPantLock = Items(garb.svPant, garb.btnPant, ItemData.eTypeItem.PANT, "pant");
				garb.objShoeLock = Items(garb.svShoe, garb.btnShoe, ItemData.eTypeItem.SHOE, "shoe");
				break;
			case "AcceSelect":
				var acce = Script<Scene_AcceSelect>();
				acce.popupUnlock.SetActive(false);
				acce.pfExtra = pfExtra;
				acce.objHairLock = Items(acce.svHair, acce.btnHair, ItemData.eTypeItem.HAIR, "hair");
				acce.objBagLock = Items(acce.svBag, acce.btnBag, ItemData.eTypeItem.BAG, "bag");
				acce.objNecklaceLock = Items(acce.svNecklace, acce.btnNecklace, ItemData.eTypeItem.NECKLACE, "necklace");
				acce.objExtras = Items(acce.svExtra, acce.btnExtra, ItemData.eTypeItem.EXTRA, "extra");
				// Backgrounds get no locks, so the returned array holds four nulls and is dropped.
				Items(acce.svBG, acce.btnBG, ItemData.eTypeItem.BG, "bk");
				break;
			case "Completed":
				Script<Scene_Completed>().pfExtra = pfExtra;
				break;
			case "ShowHero":
				Script<Scene_ShowHero>().pfExtra = pfExtra;
				break;
			case "Gallery":
				var gallery = Script<Scene_Gallery>();
				gallery.uiGrid.gameObject.AddComponent<UIGrid>();
				gallery.pfChar = pfChar;
				break;
		}
	}

	// Eight character cards, each wearing its own outfit, with its lock and free-lock badge.
	static void BuildCharSelect(Scene_CharSelect scene)
	{
		scene.popupUnlock.SetActive(false);
		scene.popupFreeUnlock.SetActive(false);
		scene.objLock = new GameObject[8];
		scene.objFreeLock = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			var card = Child(scene.gameObject, "Char" + (i + 1), typeof(Transform)).gameObject;
			foreach (var part in Parts)
			{
				Child(card, part, typeof(UI2DSprite));
			}
			foreach (var worn in new[] { "body", "dress", "shoe", "hair" })
			{
				// Maps, for example, worn "dress" with i = 2 to spDress and the sprite "dress3";
				// the bag, necklace, pant and shirt parts keep no sprite.
				card.transform.Find("sp" + char.ToUpper(worn[0]) + worn.Substring(1)).GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(worn + (i + 1));
			}
			var body = card.transform.Find("spBody").gameObject;
			var id = body.AddComponent<TempID>();
			id.id = i;
			var org = body.AddComponent<ItemDataOrg>();
			// id, org and badge are declared in the loop body, so each card's callbacks capture
			// that card's own objects.
			Button(body, () => org.SendObject(id));
			scene.objLock[i] = Child(card, "Lock", typeof(Transform)).gameObject;
			var badge = (TempID)Child(card, "FreeLock", typeof(TempID));
			badge.id = i;
			Button(badge.gameObject, () => scene.OnButtonFreeUnlock(badge));
			scene.objFreeLock[i] = badge.gameObject;
		}
	}

	// A category's four items, thumbnails named with one letter before the asset's name, then its cancel item;
	// each item but the backgrounds has a lock.
	static GameObject[] Items(GAngui panel, GAngui button, ItemData.eTypeItem type, string asset)
	{
		button.gameObject.AddComponent<UIToggle>();
		var locks = new GameObject[4];
		// Five passes: i = 0 to 3 make asset1 to asset4, i = 4 the cancel item, which gets index 4
		// % 4 = 0 and no lock.
		for (int i = 0; i <= 4; i++)
		{
			var name = i < 4 ? asset + (i + 1) : "cancel";
			var thumb = (UI2DSprite)Child(panel.gameObject, name, typeof(UI2DSprite));
			// For example "Thumbs\tdress1" for the first dress, "Thumbs\cancel" for cancel.
			thumb.sprite2D = Resources.Load<Sprite>("Thumbs\\" + (i < 4 ? "t" + name : name));
			var item = thumb.gameObject.AddComponent<ItemData>();
			item.typeItem = type;
			item.index = i % 4;
			Button(thumb.gameObject, item.SendObject);
			if (i < 4 && type != ItemData.eTypeItem.BG)
			{
				locks[i] = Child(thumb.gameObject, "lock", typeof(Transform)).gameObject;
			}
		}
		return locks;
	}

	// The scene's script, with an object for each field that it reads; prefab fields (pf...) are set apart.
	static T Script<T>() where T : MonoBehaviour
	{
		var script = new GameObject(typeof(T).Name).AddComponent<T>();
		// pf fields are left for BuildScene to point at the kept prefabs; fields of other types
		// stay unset.
		foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.Name.StartsWith("pf")))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(script, Child(script.gameObject, field.Name, typeof(UI2DSprite)).gameObject);
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(script, Child(script.gameObject, field.Name, field.FieldType));
			}
		}
		return script;
	}

	static Component Child(GameObject parent, string name, Type type)
	{
		// The new object lands among the roots, then the parent assignment moves it; its existing
		// Transform is returned rather than a second one added.
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}

	static void Button(GameObject go, EventDelegate.Callback onClick)
	{
		EventDelegate.Set(go.AddComponent<UIButton>().onClick, onClick);
	}

	public void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				// An empty or blank line returns from inside the try, so it skips the RunUntilIdle
				// below and no frame runs.
				case null:
					return;
				case "show":
					Show();
					break;
				case "call":
					Call(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "tap":
					Tap(Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1));
					break;
				case "drag":
					// A fifth word makes the third an index: "drag extra 2 10 -5" moves the second
					// extra's drag target to x 10, y -5 at its old z.
					var target = Find(words[1], words.Length > 4 ? int.Parse(words[2]) : 1).GetComponent<UIDragObject>().target;
					target.position = new Vector3(float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture), target.position.z);
					break;
				case "key":
					EngineLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
					break;
				default:
					Console.WriteLine(Usage);
					break;
			}
		}
		catch (TargetInvocationException e)
		{
			Debug.LogError(e.InnerException);
		}
		catch (Exception e)
		{
			Console.WriteLine("Can't do \"" + line + "\": " + e.Message);
		}
		// Runs after every non-empty command, even a failed one, so a queued load, new Starts and
		// running coroutines finish before the next line.
		EngineLoop.RunUntilIdle();
	}

	// What a button wired to that handler does: the first behaviour of the game's that has it runs it.
	static void Call(string name, string arg)
	{
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		// Active objects are scanned in root order, each depth first, and the first of the game's
		// own types with a public method of that name wins; an overloaded name makes GetMethod
		// throw.
		var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Assembly == typeof(GameData).Assembly && b.GetType().GetMethod(name, flags) != null);
		if (target == null)
		{
			throw new ArgumentException("nothing here handles " + name);
		}
		var method = target.GetType().GetMethod(name, flags);
		// Every parameter is built from the one arg; with none given, an enum, value-type or
		// component parameter throws before the call, and a string one gets null.
		method.Invoke(method.IsStatic ? null : target, method.GetParameters().Select(p => Arg(p.ParameterType, arg)).ToArray());
	}

	static object Arg(Type type, string arg)
	{
		if (typeof(Component).IsAssignableFrom(type))
		{
			return Find(arg, 1).GetComponent(type);
		}
		return type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Tap(GameObject go)
	{
		var button = go.GetComponent<UIButton>();
		if (button && button.isEnabled && go.activeInHierarchy)
		{
			EventDelegate.Execute(button.onClick);
		}
		else
		{
			Console.WriteLine(go.name + " takes no tap now");
		}
	}

	// The n-th object of that name in the active scene, from 1.
	static GameObject Find(string name, int n)
	{
		// Walks roots that are not kept, parents before children, hidden objects included, so "tap
		// lock 3" takes the third lock met in that order.
		var found = new List<GameObject>();
		void Walk(Transform t)
		{
			if (t.name == name)
			{
				found.Add(t.gameObject);
			}
			foreach (Transform child in t)
			{
				Walk(child);
			}
		}
		foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
		{
			Walk(root.transform);
		}
		// n below 1 or past the matches throws, e.g. "no lock 3 here"; for n = 1 the number is
		// left out.
		return n >= 1 && n <= found.Count ? found[n - 1] : throw new ArgumentException("no " + name + (n > 1 ? " " + n : "") + " here");
	}

	static void Show()
	{
		Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
		foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
		{
			Print(root.transform, "");
		}
	}

	static void Print(Transform t, string indent)
	{
		var go = t.gameObject;
		var anim = go.GetComponent<GAngui>();
		var sprite = go.GetComponent<UI2DSprite>();
		var label = go.GetComponent<UILabel>();
		// One line per object, two spaces deeper per level, with (hidden) when the object itself
		// is off, the GAngui state, sprite name, escaped label text and any non-zero position.
		Console.WriteLine(indent + go.name
			+ (go.activeSelf ? "" : " (hidden)")
			+ (anim && anim.state != null ? " [" + anim.state + "]" : "")
			+ (sprite && sprite.sprite2D ? " sprite " + sprite.sprite2D.name : "")
			+ (label && label.text != null ? " \"" + label.text.Replace("\n", "\\n") + "\"" : "")
			+ (t.position != Vector3.zero ? " at " + t.position : ""));
		foreach (Transform child in t)
		{
			Print(child, indent + "  ");
		}
	}
}
