using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CharSelectTests
{
	static Game InCharSelect() => new Game().Start().Do("call OnButtonPlay");

	[Fact]
	public void AnUnlockedHeroOpensInItsOutfitAndTheTopBarLeadsOn()
	{
		var game = InCharSelect();
		var scene = Game.Scene<Scene_CharSelect>();
		Assert.Equal("1000", scene.lblCoin.text);
		Assert.False(scene.objLock[1].activeSelf);
		Assert.True(scene.objLock[2].activeSelf);

		game.Do("call OnButton_TopBar");
		Assert.Equal("out", scene.btnHome.state);
		game.Do("call OnButtonGetCoin");
		Assert.Equal("GetCoin", SceneManager.GetActiveScene().name);
		game.Do("call OnButtonHome", "tap spBody 2");

		Assert.Equal("GarbSelect", SceneManager.GetActiveScene().name);
		var garb = Game.Scene<Scene_GarbSelect>();
		Assert.Equal("body2", Game.Sprite(garb.spBody));
		Assert.Equal("dress2", Game.Sprite(garb.spDress));
		Assert.Equal("hair2", Game.Data.tCharacterOrg.HAIR.name);
		game.Do("call OnButtonBack", "call OnButtonHome");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ALockedHeroUnlocksWithCoinsForGoodOrStartsItsPurchase()
	{
		var game = InCharSelect().Do("tap spBody 3");
		var scene = Game.Scene<Scene_CharSelect>();
		Assert.True(scene.popupUnlock.activeSelf);
		game.Do("call OnButtonClosePopup");
		Assert.False(scene.popupUnlock.activeSelf);

		game.Do("tap spBody 3", "call OnButtonUnlock", "tap spBody 4", "call OnButtonUnlock");
		Assert.Equal(0, Game.Data.coin);
		Assert.Equal("0", scene.lblCoin.text);
		Assert.False(scene.objLock[3].activeSelf);
		Assert.False(scene.objFreeLock[3].activeSelf);
		Assert.False(scene.popupUnlock.activeSelf);

		game.Do("tap spBody 5", "call OnButtonUnlock");
		Assert.True(game.Printed("Product: 'unlockchar5'"));
		Assert.False(Game.Data.charUnLock[4]);

		game.Start();
		Assert.Equal(new[] { true, true, true, true, false, false, false, false }, Game.Data.charUnLock);
		Assert.Equal(0, Game.Data.coin);
	}

	[Fact]
	public void AFreeLockBadgeUnlocksItsHeroAndHidesEveryBadgeForGood()
	{
		var game = InCharSelect().Do("tap FreeLock 3", "call OnButtonFreeUnlockNo");
		var scene = Game.Scene<Scene_CharSelect>();
		Assert.False(scene.popupFreeUnlock.activeSelf);
		Assert.False(Game.Data.charUnLock[2]);

		game.Do("tap FreeLock 6");
		Assert.True(scene.popupFreeUnlock.activeSelf);
		game.Do("call OnButtonFreeUnlockYes");

		Assert.True(game.Printed("Open URL: https://m.me/examplepage"));
		Assert.False(scene.popupFreeUnlock.activeSelf);
		Assert.False(scene.objLock[5].activeSelf);
		Assert.All(scene.objFreeLock, badge => Assert.False(badge.activeSelf));
		game.Start().Do("call OnButtonPlay");
		Assert.True(Game.Data.charUnLock[5]);
		Assert.All(Game.Scene<Scene_CharSelect>().objFreeLock, badge => Assert.False(badge.activeSelf));
	}

	[Fact]
	public void GetCoinShowsTheCoinsOffersThePacksAndGoesBack()
	{
		var game = InCharSelect().Do("call OnButtonGetCoin");
		var scene = Game.Scene<Scene_GetCoin>();
		Assert.Equal("1000", scene.lblCoin.text);

		game.Do("call OnSomeCoin", "call OnPackOfCoin", "call OnBunchOfCoin", "call OnCashOfCoin", "call OnTonsOfCoin");
		foreach (var pack in new[] { "coins140", "coins410", "coins900", "coins2000", "coins10000" })
		{
			Assert.True(game.Printed("OnPurchaseFailed: FAIL. Product: '" + pack + "'"));
		}
		Assert.Equal(1000, Game.Data.coin);
		Game.Purchase("coins900");
		Assert.Equal("1900", scene.lblCoin.text);

		game.Do("call OnButtonHome");
		Assert.Equal("CharSelect", SceneManager.GetActiveScene().name);
	}
}
