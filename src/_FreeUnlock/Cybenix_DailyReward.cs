/*
 * Tracks a five-step daily reward in PlayerPrefs: the last claim time under PlayDate, the step
 * index under RewardCount and the coins under coin. Start loads these values and calls DayCheck,
 * which picks the reward and may show the dialog, then shows the sprite for the current step.
 * GiveReward saves the claim time, advances the step and adds the coins to both PlayerPrefs and
 * GameData. It then hides the dialog and reschedules local notification 1.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Cybenix_DailyReward : MonoBehaviour
{
	public GameObject DailyRewardDlg;
	public UI2DSprite spCoinSel;
	/// <summary>
	/// Both arrays are indexed by step 0 to 4, so each needs at least five entries.
	/// </summary>
	public Sprite[] imgReward;
	public int[] Reward;

	private int rewardCT;
	private int rewardCoins;
	private int playerCoins;
	private DateTime newDate;
	private Cybenix_Notif notif;
	
	// Use this for initialization
	void Start()
	{
		notif = FindObjectOfType<Cybenix_Notif>();
		//Load the old data
		rewardCT = PlayerPrefs.GetInt("RewardCount");
		playerCoins = PlayerPrefs.GetInt("coin");
		// The time is captured once here, and GiveReward saves this same value, not the time of
		// the click.
		newDate = System.DateTime.Now;

		DayCheck();
		spCoinSel.sprite2D = imgReward[rewardCT];
	}

	// Update is called once per frame
	void Update()
	{

	}

	void DayCheck()
	{
		//Load the last day date
		string dateString = PlayerPrefs.GetString("PlayDate");
		// On the first run the current time is stored, so the difference is zero and no dialog
		// appears. A notification is scheduled instead.
		if (dateString == string.Empty)
		{
			dateString = Convert.ToString(System.DateTime.Now, CultureInfo.InvariantCulture);
			PlayerPrefs.SetString("PlayDate", dateString );
			notif.SendNotification(1, 1, "Free", "Get Free Coin Daily", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "", Cybenix_Notif.NotificationExecuteMode.Inexact);
		}
		// The time is written and parsed with InvariantCulture, so the device locale does not
		// change the stored format.
		DateTime oldDate = Convert.ToDateTime(dateString, CultureInfo.InvariantCulture);
		Debug.Log("LastDay: " + oldDate);
		Debug.Log("CurrDay: " + newDate);

		TimeSpan difference = newDate.Subtract(oldDate);

		// Days counts whole 24-hour periods. After 30 hours Days is 1, and the current step is
		// offered. After 50 hours it is 2, and the steps restart at 0. Under 24 hours nothing
		// happens.
		if (difference.Days >= 1 && difference.Days < 2)
		{
			Debug.Log("New Reward1!");
			CalReward(rewardCT);
			DailyRewardDlg.SetActive(true);
		}
		else if (difference.Days >= 2)
		{
			// The reset is in memory only, though Start then shows imgReward[0]. PlayerPrefs
			// changes only when GiveReward saves.
			rewardCT = 0;
			Debug.Log("New Reward2!");
			CalReward(rewardCT);
			DailyRewardDlg.SetActive(true);
		}
	}

	void CalReward(int val)
	{
		switch (val)
		{
			case 0: rewardCoins = Reward[0]; break;
			case 1: rewardCoins = Reward[1]; break;
			case 2: rewardCoins = Reward[2]; break;
			case 3: rewardCoins = Reward[3]; break;
			case 4: rewardCoins = Reward[4]; break;
			// Any other value leaves rewardCoins unchanged, which is 0 if it was never set.
			default: break;
		}
		Debug.Log("rewardCoins = " + rewardCoins);
	}
	public void GiveReward()
	{
		string dateString = Convert.ToString(newDate, CultureInfo.InvariantCulture);
		PlayerPrefs.SetString("PlayDate",dateString);

		rewardCT++;
		// The step wraps after five claims: claiming step 4 stores 0.
		if (rewardCT >= 5)
		{
			rewardCT = 0;
		}

		PlayerPrefs.SetInt("RewardCount", rewardCT);
		PlayerPrefs.SetInt("coin", playerCoins + rewardCoins);
		GameData.Instance.coin = playerCoins + rewardCoins;
		DailyRewardDlg.SetActive(false);
		// The pending notification is cancelled and then sent again, so only one notification with
		// id 1 stays scheduled.
		notif.CancelNotification(1);
		notif.SendNotification(1, 1, "Free", "Get Free Coin Daily", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "", Cybenix_Notif.NotificationExecuteMode.Inexact);
	}

	/// <summary>
	/// Clearing PlayDate makes the next DayCheck take the first-run branch.
	/// </summary>
	public void Reset()
	{
		//Reset to day 1
		PlayerPrefs.SetString("PlayDate", string.Empty);
		PlayerPrefs.SetInt("RewardCount",0);
	}

}
