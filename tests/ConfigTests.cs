using System;
using System.IO;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void TheDescriptorIsReadAndEnablesTheStoreLink()
	{
		var game = new Game().Start().Do("call GotoAppLink");

		Assert.True(Game.Scene<Cybenix_ConfigJson>().EnableReviewReward);
		Assert.True(game.Printed("Open URL: market://details?id=com.example.magicstrangehero\n"));
	}

	[Fact]
	public void ADisabledOrFailedDescriptorOpensNoStoreLink()
	{
		var file = Path.GetFullPath("descriptor.json");
		File.WriteAllText(file, "{\"EnableReviewReward\": false}");
		var game = new Game().Start(new Uri(file).AbsoluteUri).Do("call GotoAppLink");
		Assert.True(game.Printed("EnableReviewReward is False"));
		Assert.True(Cybenix_ConfigJson.AdShown);

		game.Start(new Uri(Path.GetFullPath("missing.json")).AbsoluteUri).Do("call GotoAppLink");
		Assert.True(game.Printed("Error: CrossPromo: WWW error: Could not find file"));
		Assert.False(Cybenix_ConfigJson.AdShown);
		Assert.False(game.Printed("market://"));
	}
}
