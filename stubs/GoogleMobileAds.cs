// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). There is no ad network here: ads load at once, an
// interstitial shows by printing and is closed, and a rewarded video plays through and grants the stand-in ad
// unit's reward of 100 coins.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }

		public double Amount { get; set; }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdClosed;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request) => loaded = true;

		public bool IsLoaded() => loaded;

		// Releases the ad: it shows no more.
		public void Destroy() => loaded = false;

		public void Show()
		{
			loaded = false;
			Debug.Log("Interstitial ad shows: " + adUnitId);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		string adUnitId;
		bool loaded;

		public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdOpening;

		public event EventHandler<EventArgs> OnAdStarted;

		public event EventHandler<Reward> OnAdRewarded;

		public event EventHandler<EventArgs> OnAdClosed;

		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Debug.Log("Rewarded video plays: " + adUnitId);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 100 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
