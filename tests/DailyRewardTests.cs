using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class DailyRewardTests
{
	static Game StartedDaysAgo(int days, int rewardCount)
	{
		var game = new Game().Start();
		PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-days), CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt("RewardCount", rewardCount);
		return game.Start();
	}

	[Fact]
	public void ADayLaterTheRewardReachesTheCoinsThatTheGameShowsAndSpends()
	{
		var game = StartedDaysAgo(1, 2);
		var reward = Game.Scene<Cybenix_DailyReward>();
		Assert.True(reward.DailyRewardDlg.activeSelf);
		Assert.Equal("day3", reward.spCoinSel.sprite2D.name);

		game.Do("call GiveReward");

		Assert.False(reward.DailyRewardDlg.activeSelf);
		Assert.Equal(1150, Game.Data.coin);
		Assert.Equal(1150, PlayerPrefs.GetInt("coin"));
		Assert.Equal(3, PlayerPrefs.GetInt("RewardCount"));
		Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"), CultureInfo.InvariantCulture).Date);
		Assert.True(game.Printed("Notification 1 cancelled"));
		game.Do("call OnButtonPlay");
		Assert.Equal("1150", Game.Scene<Scene_CharSelect>().lblCoin.text);
		game.Do("tap spBody 3", "call OnButtonUnlock");
		Assert.Equal(650, PlayerPrefs.GetInt("coin"));
	}

	[Theory]
	[InlineData(3, 3, "day1", 1050, 1)]
	[InlineData(1, 4, "day5", 1300, 0)]
	public void TwoDaysMissedStartAgainAndTheFifthDayWrapsToTheFirst(int daysAgo, int rewardCount, string shown, int coins, int nextCount)
	{
		var game = StartedDaysAgo(daysAgo, rewardCount);
		Assert.Equal(shown, Game.Scene<Cybenix_DailyReward>().spCoinSel.sprite2D.name);

		game.Do("call GiveReward");

		Assert.Equal(coins, Game.Data.coin);
		Assert.Equal(nextCount, PlayerPrefs.GetInt("RewardCount"));
	}

	[Fact]
	public void AFirstStartSchedulesTheReminderAndTheSameDayGivesNothing()
	{
		var game = new Game().Start();
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("PlayDate"));
		Assert.True(game.Printed("Notification 1 scheduled"));

		PlayerPrefs.SetInt("RewardCount", 2);
		game.Start();
		Assert.False(Game.Scene<Cybenix_DailyReward>().DailyRewardDlg.activeSelf);

		var culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("th-TH"); // the phone's region changed since
			game.Start();
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.False(Game.Scene<Cybenix_DailyReward>().DailyRewardDlg.activeSelf);
		Assert.Equal("day3", Game.Scene<Cybenix_DailyReward>().spCoinSel.sprite2D.name);

		game.Do("call Reset");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayDate"));
		Assert.Equal(0, PlayerPrefs.GetInt("RewardCount"));
	}
}
