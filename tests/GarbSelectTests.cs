using UnityEngine;
using Xunit;

public class GarbSelectTests
{
	/// <summary>
	/// Every test here starts on the garb screen, reached from the character screen.
	/// </summary>
	static Game InGarbSelect() => new Game().Start().Do("call OnButtonPlay", "tap spBody 1");

	[Fact]
	public void ItemsAreWornAndTheButtonsLeadOn()
	{
		var game = InGarbSelect().Do("call OnButton_Dress", "tap dress2");
		var scene = Game.Scene<Scene_GarbSelect>();
		Assert.Equal("out", scene.svDress.state);
		Assert.Equal("dress2", Game.Sprite(scene.spDress));
		Assert.Equal("dress2", Game.Data.tCharacter.DRESS.name);

		// Cancel brings back dress1, the outfit the screen opened with.
		game.Do("tap cancel 1");
		Assert.Equal("dress1", Game.Sprite(scene.spDress));

		game.Do("tap dress3");
		Assert.True(scene.popupUnlock.activeSelf);
		Assert.Equal("DRESS", scene.uiTitle.text);
		game.Do("call OnButtonClosePopup", "call OnButtonUnlockAll");
		Assert.False(scene.popupUnlock.activeSelf);
		Assert.True(game.Printed("OnPurchaseFailed: FAIL. Product: 'unlockall'"));

		game.Do("call OnButtonGetCoin", "call OnButtonHome");
		Assert.Equal("GarbSelect", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		game.Do("call OnButtonNext");
		Assert.NotNull(Game.Scene<Scene_AcceSelect>());
		game.Do("call OnButtonBack", "call OnButtonBack");
		Assert.NotNull(Game.Scene<Scene_CharSelect>());
	}

	[Fact]
	public void AFreeCoinVideoRaisesTheCoinsThatTheNextUnlockSpends()
	{
		var game = InGarbSelect();
		// Idling the loop lets the new AdsManager set itself up before the button asks it for a
		// video.
		new GameObject("Managers").AddComponent<AdsManager>(); // the scene that holds the managers, loaded again
		EngineLoop.RunUntilIdle();
		game.Do("call OnButtonFreeCoin");
		Assert.True(game.Printed("Rewarded video plays"));
		// The 1000 starting coins plus a reward of 100.
		Assert.Equal(1100, Game.Data.coin);
		Assert.Equal("1100", Game.Scene<Scene_GarbSelect>().lblCoin.text);

		game.Do("call OnButtonBack");
		Assert.Equal("1100", Game.Scene<Scene_CharSelect>().lblCoin.text);
		game.Do("tap spBody 3", "call OnButtonUnlock");
		// 1100 less 500 for the third character.
		Assert.Equal(600, PlayerPrefs.GetInt("coin"));
	}

	[Fact]
	public void UndoGoesBackOneItemThenToTheOriginal()
	{
		var game = InGarbSelect().Do("tap dress2", "tap dress4");
		var scene = Game.Scene<Scene_GarbSelect>();
		var dress = Game.Data.tCharacter.DRESS;
		game.Do("call OnButtonUnlockAll");

		// The first undo takes back only the shoe; the next two end on the opened outfit, dress1
		// and no shirt.
		game.Do("tap shirt2", "tap shoe2", "call OnButtonUndo");
		Assert.Equal("dress2", Game.Sprite(scene.spDress));
		Assert.Equal("shirt2", Game.Sprite(scene.spShirt));
		Assert.Equal("shoe1", Game.Sprite(scene.spShoe));
		game.Do("call OnButtonUndo", "call OnButtonUndo");
		Assert.Equal("dress1", Game.Sprite(scene.spDress));
		Assert.Null(Game.Sprite(scene.spShirt));
		Assert.Equal("dress1", Game.Data.tCharacter.DRESS.name);
		Assert.Null(Game.Data.tCharacter.SHIRT);
		// The object read before the undo still says dress2, so undo swaps in another object
		// rather than renaming this one.
		Assert.Equal("dress2", dress.name);
	}

	[Theory]
	[InlineData("GarbSelect", "dress3", "unlockDress", "unlockdresses", "objDressLock")]
	[InlineData("GarbSelect", "shirt4", "unlockShirt", "unlockshirts", "objShirtLock")]
	[InlineData("GarbSelect", "pant3", "unlockPant", "unlockpants", "objPantLock")]
	[InlineData("GarbSelect", "shoe3", "unlockShoe", "unlockshoes", "objShoeLock")]
	[InlineData("AcceSelect", "hair3", "unlockHair", "unlockhair", "objHairLock")]
	[InlineData("AcceSelect", "bag4", "unlockBag", "unlockbags", "objBagLock")]
	[InlineData("AcceSelect", "necklace3", "unlockNecklace", "unlocknecklaces", "objNecklaceLock")]
	[InlineData("AcceSelect", "extra3", "unlockExtra", "unlockextras", "objExtras")]
	public void ACategoryUnlocksWithCoinsOrStartsItsPurchase(string scene, string item, string flag, string product, string locks)
	{
		var game = InGarbSelect();
		if (scene == "AcceSelect")
		{
			game.Do("call OnButtonNext");
		}
		// The cast gives both sides of ?? a common type; only one of the two scenes is active.
		var script = (MonoBehaviour)Game.Scene<Scene_GarbSelect>() ?? Game.Scene<Scene_AcceSelect>();
		// One coin below the 200 price, so the unlock falls through to buying the category's
		// product.
		Game.Data.coin = 199;
		game.Do("tap " + item, "call OnButtonUnlock");
		Assert.True(game.Printed("Product: '" + product + "'"));
		Assert.False((bool)typeof(GameData).GetField(flag).GetValue(Game.Data));

		Game.Data.coin = 200;
		// The tap after unlocking must not reopen the popup.
		game.Do("tap " + item, "call OnButtonUnlock", "tap " + item);

		// 200 coins less the 200 price.
		Assert.Equal(0, Game.Data.coin);
		Assert.Equal(1, PlayerPrefs.GetInt(flag));
		Assert.False(((GameObject)script.GetType().GetField("popupUnlock").GetValue(script)).activeSelf);
		Assert.All((GameObject[])script.GetType().GetField(locks).GetValue(script), l => Assert.False(l.activeSelf));
	}
}
