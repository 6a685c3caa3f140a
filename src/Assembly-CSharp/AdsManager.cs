/*
 * Keeps one AdMob interstitial and the SDK's shared rewarded-video ad alive across scene loads as
 * a singleton. Awake creates and loads the interstitial, and Start attaches the rewarded-video
 * handlers and requests the first video. PlayAds shows a loaded video or requests one, and each
 * closed video requests the next. A granted reward is added to the stored coin total and mirrored
 * into GameData. showAdmob shows the interstitial when loaded, and AdsClosedInters replaces it
 * after it closes or fails to load.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Ad unit id given to every InterstitialAd created here, both in Awake and in each replacement
	/// made by AdsClosedInters.
	/// </summary>
	public string AdmobAndroidInter = string.Empty;

	public string AdmobIOSInter = string.Empty;

	/// <summary>
	/// Set by the first Awake that runs; any later AdsManager destroys its own GameObject instead.
	/// </summary>
	private static AdsManager instance;

	private static string outputMessage = string.Empty;

	private InterstitialAd contentAds;

	private AdRequest adsReqInter;

	private RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Smoothed frame time, updated each frame in Update.
	/// </summary>
	private float deltaTime;

	public string adUnitId_IOS;

	/// <summary>
	/// Ad unit id used for every rewarded-video request in RequestRewardBasedVideo.
	/// </summary>
	public string adUnitId_Android;

	private Cybenix_ConfigJson configJson;

	public static AdsManager Instance
	{
		get
		{
			return instance;
		}
	}

	public static string OutputMessage
	{
		set
		{
			outputMessage = value;
		}
	}

	private void Awake()
	{
		// A second copy, for example one placed in a scene that is loaded again, removes itself so
		// only the first survives.
		if (instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		// Built once and reused for every interstitial load, including the reloads in
		// AdsClosedInters.
		adsReqInter = new AdRequest.Builder().Build();
		if (contentAds == null)
		{
			contentAds = new InterstitialAd(AdmobAndroidInter);
			// Both closing and failing to load go to AdsClosedInters, which swaps in a fresh ad
			// and loads it.
			contentAds.OnAdClosed += AdsClosedInters;
			contentAds.OnAdFailedToLoad += AdsClosedInters;
			contentAds.LoadAd(adsReqInter);
		}
	}

	public void Start()
	{
		configJson = UnityEngine.Object.FindObjectOfType<Cybenix_ConfigJson>();
		// The rewarded-video object is the SDK's shared instance, so the handlers attach to that
		// single object.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
		// Requests the first video at startup so that one may already be loaded when PlayAds is
		// first called.
		RequestRewardBasedVideo();
	}

	public void Update()
	{
		// Exponential moving average that moves 10% toward the latest frame time; for example,
		// 0.02 with a 0.03 frame becomes 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	public void PlayAds()
	{
		ShowRewardBasedVideo();
	}

	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	private void RequestRewardBasedVideo()
	{
		rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId_Android);
	}

	private void ShowRewardBasedVideo()
	{
		// When no video is ready, nothing is shown on this call and a new load is requested so a
		// later call can succeed.
		if (rewardBasedVideo.IsLoaded())
		{
			Debug.Log("Play Video");
			rewardBasedVideo.Show();
		}
		else
		{
			MonoBehaviour.print("Reward based video ad is not ready yet");
			RequestRewardBasedVideo();
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		// Requests the next video as soon as one closes, so PlayAds can find a loaded ad next
		// time.
		RequestRewardBasedVideo();
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print("User rewarded with : " + amount.ToString() + " " + type);
		// The base is the coin value read back from PlayerPrefs, and the double amount is
		// truncated to an int, so 2.7 adds 2. The same total is then written to both PlayerPrefs
		// and GameData.coin.
		int tCoin = PlayerPrefs.GetInt("coin");
		PlayerPrefs.SetInt("coin", tCoin + (int)amount);
		GameData.Instance.coin = tCoin + (int)amount;
		Cybenix_Extension.Instance.PurchaseResult();
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

	public void showAdmob()
	{
		UnityEngine.Debug.Log("showContentAds");
		// If the ad is not loaded, nothing happens here; reloading happens only in
		// AdsClosedInters.
		if (contentAds.IsLoaded())
		{
			contentAds.Show();
		}
	}

	private void AdsClosedInters(object sender, EventArgs e)
	{
		UnityEngine.Debug.Log("InterAds Close");
		// Comparing the sender with the current contentAds limits replacement to events from the
		// live ad.
		if (object.ReferenceEquals(sender, contentAds))
		{
			// The old ad is destroyed and replaced by a new one with the same unit id, handlers
			// and shared request. After a load failure, this requests again immediately.
			contentAds.Destroy();
			contentAds = new InterstitialAd(AdmobAndroidInter);
			contentAds.OnAdClosed += AdsClosedInters;
			contentAds.OnAdFailedToLoad += AdsClosedInters;
			contentAds.LoadAd(adsReqInter);
		}
	}

	/// <summary>
	/// This and the interstitial handlers below only print a message and change no state.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	private void HandleInterstitialClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}
}
