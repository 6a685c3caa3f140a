/*
 * Checks that progress survives a restart, where calling Start again on the same Game reloads the
 * saved data. It covers the starting coins and unlocks, an unlock-all, and the coins, unlocks and
 * saved hero made in the character screens.
 */
using System.Linq;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void FirstStartGivesCoinsAndTwoCharactersAndUnlockAllStaysAfterALoad()
	{
		var game = new Game().Start();
		Assert.Equal(1000, Game.Data.coin);
		// Of eight characters, only the first two start unlocked.
		Assert.Equal(new[] { true, true, false, false, false, false, false, false }, Game.Data.charUnLock);

		Game.Data.UnlockAll();
		game.Start();

		Assert.True(Game.Data.unlockAll);
		var all = new[] { Game.Data.charUnLock, Game.Data.dressUnlock, Game.Data.shirtUnlock, Game.Data.pantUnlock, Game.Data.shoeUnlock, Game.Data.bagUnlock, Game.Data.necklaceUnlock, Game.Data.hairUnlock, Game.Data.extraUnlock };
		Assert.All(all, items => Assert.All(items, Assert.True));
		Assert.True(Game.Data.useFreeLock && Game.Data.unlockDress && Game.Data.unlockExtra);
	}

	[Fact]
	public void CoinsUnlocksAndSavedHeroesAreThereAfterARestart()
	{
		// Unlocks a character and a dress, puts dress3 on the hero, then saves it to the gallery
		// before restarting.
		var game = new Game().Start().Do("call OnButtonPlay", "tap spBody 3", "call OnButtonUnlock", "tap spBody 1", "tap dress3", "call OnButtonUnlock", "tap dress3", "call OnButtonNext", "call OnButtonNext", "call OnButtonSaveGallery");

		game.Start().Do("call OnButtonPlay");

		Assert.Equal("300", Game.Scene<Scene_CharSelect>().lblCoin.text);
		Assert.False(Game.Scene<Scene_CharSelect>().objLock[2].activeSelf);
		Assert.True(Game.Data.unlockDress);
		Assert.Equal(1, Game.Data.numOfHero);
		Assert.Equal("dress3", UnityEngine.PlayerPrefs.GetString("DRESS1"));
	}
}
