/*
 * Checks the in-app store: buying and restoring from the menu are refused and logged, while
 * Game.Purchase completes a purchase of a product id. Character packs and unlock flags are checked
 * once applied and after a restart, and coin packs by their new totals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void TheStoreDeclinesAndACompletedPurchaseRefreshesTheScene()
	{
		var game = new Game().Start();
		// Both buttons end in failure lines and leave unlockAll false with its button still shown.
		game.Do("call OnButtonUnlockAll", "call OnButtonRestore");

		Assert.True(game.Printed("OnPurchaseFailed: FAIL. Product: 'unlockall'"));
		Assert.True(game.Printed("RestorePurchases FAIL. Not supported on this platform"));
		Assert.False(Game.Data.unlockAll);
		var menu = Game.Scene<Scene_MainMenu>();
		Assert.True(menu.btnUnlockAll.gameObject.activeSelf);

		// A completed unlock-all hides that button on the open menu and unlocks every hair item.
		Game.Purchase("unlockall");

		Assert.False(menu.btnUnlockAll.gameObject.activeSelf);
		Assert.All(Game.Data.hairUnlock, Assert.True);
	}

	[Theory]
	[InlineData("unlockchar3", 2)]
	[InlineData("unlockchar4", 3)]
	[InlineData("unlockchar5", 4)]
	[InlineData("unlockchar6", 5)]
	[InlineData("unlockchar7", 6)]
	[InlineData("unlockchar8", 7)]
	public void ABoughtCharacterAloneIsUnlockedAfterARestart(string product, int index)
	{
		var game = new Game().Start();
		Game.Purchase(product);
		game.Start();

		// For index 2 the expected array is true, true, true and then five false: the two starting
		// characters plus the bought one.
		var expected = Enumerable.Range(0, 8).Select(i => i < 2 || i == index).ToArray();
		Assert.Equal(expected, Game.Data.charUnLock);
	}

	[Theory]
	[InlineData("unlockall", "unlockAll")]
	[InlineData("unlockdresses", "unlockDress")]
	[InlineData("unlockshirts", "unlockShirt")]
	[InlineData("unlockpants", "unlockPant")]
	[InlineData("unlockshoes", "unlockShoe")]
	[InlineData("unlockhair", "unlockHair")]
	[InlineData("unlockbags", "unlockBag")]
	[InlineData("unlocknecklaces", "unlockNecklace")]
	[InlineData("unlockextras", "unlockExtra")]
	public void ABoughtUnlockIsAppliedAndKept(string product, string flag)
	{
		var game = new Game().Start();
		Game.Purchase(product);

		Assert.True((bool)typeof(GameData).GetField(flag).GetValue(Game.Data));
		game.Start();
		Assert.True((bool)typeof(GameData).GetField(flag).GetValue(Game.Data));
	}

	[Theory]
	[InlineData("coins140", 1140)]
	[InlineData("coins410", 1410)]
	[InlineData("coins900", 1900)]
	[InlineData("coins2000", 3000)]
	[InlineData("coins10000", 11000)]
	[InlineData("coins5", 1000)]
	public void ACoinPackAddsItsCoinsAndAnUnknownProductNothing(string product, int coins)
	{
		var game = new Game().Start();
		Game.Purchase(product);

		Assert.Equal(coins, Game.Data.coin);
		Assert.Equal(coins, PlayerPrefs.GetInt("coin"));
		// Each pack adds to the starting 1000, so coins2000 gives 3000; coins5 is unrecognized,
		// leaves 1000 and is the only row that logs it.
		Assert.Equal(coins == 1000, game.Printed("Unrecognized product: 'coins5'"));
	}
}
