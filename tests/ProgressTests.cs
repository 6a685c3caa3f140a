using System.Linq;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void FirstStartGivesCoinsAndTwoCharactersAndUnlockAllStaysAfterALoad()
	{
		var game = new Game().Start();
		Assert.Equal(1000, Game.Data.coin);
		Assert.Equal(new[] { true, true, false, false, false, false, false, false }, Game.Data.charUnLock);

		Game.Data.UnlockAll();
		game.Start();

		Assert.True(Game.Data.unlockAll);
		var all = new[] { Game.Data.charUnLock, Game.Data.dressUnlock, Game.Data.shirtUnlock, Game.Data.pantUnlock, Game.Data.shoeUnlock, Game.Data.bagUnlock, Game.Data.necklaceUnlock, Game.Data.hairUnlock, Game.Data.extraUnlock };
		Assert.All(all, items => Assert.All(items, Assert.True));
		Assert.True(Game.Data.useFreeLock && Game.Data.unlockDress && Game.Data.unlockExtra);
	}
}
