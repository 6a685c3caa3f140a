/*
 * Downloads a JSON descriptor from DescriptorUrl and reads one boolean from it. That value decides
 * whether GotoAppLink may open a URL. Awake starts the download only while the static AdShown flag
 * is false. The coroutine sets the flag at once and clears it again on a network error.
 * HandleResponse copies the parsed value into the static bCanGotoLink, and ParseResponse copies it
 * into the public EnableReviewReward field.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;

public class Cybenix_ConfigJson : MonoBehaviour
{

	/// <summary>
	/// ParseResponse reads this key from the top-level JSON object.
	/// </summary>
	const string KEY_ENABLED_REVIEW = "EnableReviewReward";

	const string KEY_IOS = "-iOS";
	const string KEY_ANDROID = "-Android";

	[Header("Daily Reward")]
	public string DescriptorUrl;
	//Display buttons
	public UnityEngine.UI.Button btnGotoReview;
	public UnityEngine.UI.Button btnGetReward;
	public UnityEngine.UI.Button btnGetFreeCoin;


	//Flag to make sure download is only executed once          
	public static bool AdShown;

	private class CrossPromoDescriptor
	{
		public CrossPromoDescriptor()
		{
		}

		public bool IsEnabled { get; set; }
		public bool EnableReviewReward { get; set; }
	}
	public bool EnableReviewReward;

	/// <summary>
	/// Runs a coroutine and keeps the last value it yielded in result, so a caller can yield on
	/// coroutine and then read result.
	/// </summary>
	private class CoroutineWithData
	{
		public Coroutine coroutine { get; private set; }
		public object result;
		IEnumerator target;
		public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
		{
			this.target = target;
			this.coroutine = owner.StartCoroutine(Run());
		}

		IEnumerator Run()
		{
			// The target enumerator is stepped by hand. After it finishes, result still holds its
			// final yielded value.
			while (target.MoveNext())
			{
				result = target.Current;
				yield return result;
			}
		}
	}
	void Awake()
	{
		//Start downloading JSON descriptor
		if (!AdShown)
			StartCoroutine(DownloadJsonDescriptor());
	}

	void Start()
	{

	}
	public static string Id = null;

	private static bool bCanGotoLink = false;

	IEnumerator DownloadJsonDescriptor()
	{
		// The flag is set before the request yields, so another instance's Awake during the
		// download does not start a second request.
		AdShown = true;

		WWW www = new WWW(DescriptorUrl);

		// Wait for the request to complete
		yield return www;

		if (www.error != null)
		{
			// Clearing the flag on error lets the next instance's Awake try the download again.
			AdShown = false;
			Debug.LogError("CrossPromo: WWW error: " + www.error);
		}
		else
		{
			Debug.Log("CrossPromo: Descriptor downloaded");
			yield return StartCoroutine(HandleResponse(www.text));
		}
	}

	IEnumerator HandleResponse(string responseJson)
	{
		var descriptor = ParseResponse(responseJson);

		if (descriptor.IsEnabled)
		{
			if (descriptor.EnableReviewReward)
			{
				bCanGotoLink = true;
			}
			UnityEngine.Debug.Log("EnableReviewReward is " + descriptor.EnableReviewReward);
		}
		else
		{
			Debug.Log("CrossPromo: promo window disabled on server");
		}
		yield return null;
	}

	private CrossPromoDescriptor ParseResponse(string json)
	{
		CrossPromoDescriptor result = new CrossPromoDescriptor();
		JSONNode Descriptor = JSON.Parse(json);
		// IsEnabled is always true here, so HandleResponse's result depends only on the
		// EnableReviewReward value.
		result.IsEnabled = true;
		result.EnableReviewReward = Descriptor[KEY_ENABLED_REVIEW].AsBool;
		EnableReviewReward = result.EnableReviewReward;
		return result;
	}

	//Button click listeners
	UnityEngine.Events.UnityAction getBtnAction(string id)
	{
		// The delegate captures id, opens the details URL built from it and then calls FreeUnlock.
		return delegate
		{
			string newUrl;
			newUrl = "market://details?id=" + id;
			Debug.Log(newUrl);
			Application.OpenURL(newUrl);
			Cybenix_Extension.Instance.FreeUnlock();
		};
	}
	public static void GotoManyChat()
	{

		string sendUrl;
		sendUrl = "https://m.me/examplepage";
		Application.OpenURL(sendUrl);
		Cybenix_Extension.Instance.FreeUnlock();

	}
	public static void GotoAppLink()
	{
		// Nothing opens until a descriptor with EnableReviewReward true has been handled in this
		// run. bCanGotoLink is static and nothing here sets it back.
		if (bCanGotoLink)
		{
			string theId = Id;
			string newUrl;
			newUrl = "market://details?id=" + theId;
			Debug.Log(newUrl);
			Application.OpenURL(newUrl);
		}
	}
}
