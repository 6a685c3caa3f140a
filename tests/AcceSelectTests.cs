using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AcceSelectTests
{
	static Game InAcceSelect() => new Game().Start().Do("call OnButtonPlay", "tap spBody 1", "call OnButtonNext");

	[Fact]
	public void AccessoriesExtrasAndBackgroundGoOnToTheCompletedScreen()
	{
		var game = InAcceSelect().Do("call OnButton_Hair", "tap hair2", "tap bag1", "tap necklace2", "tap extra1", "tap extra2", "tap bk3");
		var scene = Game.Scene<Scene_AcceSelect>();
		Assert.Equal("out", scene.svHair.state);
		Assert.Equal(new[] { "hair2", "bag1", "necklace2", "bk3" }, new[] { scene.spHair, scene.spBag, scene.spNecklace, scene.spBG }.Select(Game.Sprite));
		game.Do("drag extra(Clone) 2 120 40");

		game.Do("call OnButtonNext");

		var completed = Game.Scene<Scene_Completed>();
		Assert.Equal("bk3", Game.Sprite(completed.spBG));
		Assert.Equal("necklace2", Game.Sprite(completed.spNecklace));
		var extras = completed.anchorCenter.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "extra1", "extra2" }, extras.Select(e => Game.Sprite(e.gameObject)));
		Assert.Equal(new Vector3(120, 40, 0), extras[1].position);
	}

	[Fact]
	public void BackGoesToGarbSelectWithTheOutfitReset()
	{
		var game = InAcceSelect().Do("tap hair2", "tap extra1", "call OnButtonBack");

		Assert.Equal("GarbSelect", SceneManager.GetActiveScene().name);
		Assert.Equal("hair1", Game.Sprite(Game.Scene<Scene_GarbSelect>().spHair));
		Assert.Empty(Game.Data.tOther.EXTRA_SP);

		game.Do("tap dress2", "call OnButtonUndo");
		Assert.Equal("dress1", Game.Sprite(Game.Scene<Scene_GarbSelect>().spDress));
		game.Do("tap dress2", "call OnButtonNext", "call OnButtonBack");
		Assert.Equal("dress1", Game.Data.tCharacter.DRESS.name);
	}

	[Fact]
	public void UndoRemovesExtrasOneByOneAndResetsTheLook()
	{
		var game = InAcceSelect().Do("tap extra1", "tap extra2", "call OnButtonUndo");
		var scene = Game.Scene<Scene_AcceSelect>();
		Assert.Single(scene.anchorCenter.transform.Cast<Transform>());
		Assert.Equal(new[] { "extra1" }, Game.Data.tOther.EXTRA_SP.Select(s => s.name));
		game.Do("call OnButtonUndo");
		Assert.Empty(scene.anchorCenter.transform.Cast<Transform>());
		Assert.Empty(Game.Data.tOther.EXTRA_POS);

		game.Do("tap hair2", "tap extra1", "tap bk2", "call OnButtonUndo");
		Assert.Equal("bk1", Game.Data.tOther.BG.name);
		Assert.Single(scene.anchorCenter.transform.Cast<Transform>());
		game.Do("call OnButtonUndo");
		Assert.Empty(scene.anchorCenter.transform.Cast<Transform>());
		Assert.Equal("hair2", Game.Sprite(scene.spHair));
		game.Do("call OnButtonUndo");
		Assert.Equal("hair1", Game.Sprite(scene.spHair));
		Assert.Equal("hair1", Game.Data.tCharacter.HAIR.name);
	}
}
