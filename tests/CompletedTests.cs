using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CompletedTests
{
	static Game InCompleted() => new Game().Start().Do("call OnButtonPlay", "tap spBody 2", "tap dress1", "call OnButtonNext", "tap extra2", "drag extra(Clone) -30 75", "tap extra1", "tap bk4", "call OnButtonNext");

	[Fact]
	public void TheHeroIsSavedToTheGalleryAndPhotosAndShared()
	{
		var game = InCompleted().Do("call OnButtonSave");
		var scene = Game.Scene<Scene_Completed>();
		Assert.Equal("CompletedMusic", Game.Scene<AudioSource>().clip.name);
		Assert.Equal("in", scene.pnPopup.state);

		game.Do("call OnButtonSaveGallery");
		Assert.Equal(1, PlayerPrefs.GetInt("numOfHero"));
		Assert.Equal("out", scene.pnPopup.state);
		Assert.Equal("in", scene.pnPopupConfirm.state);
		Assert.Contains("in the Gallery", scene.lblConfirm.text);
		game.Do("call OnButtonOK", "call OnButtonSave");
		scene.OnButtonSavePhotos();
		Assert.False(scene.btnSave.gameObject.activeSelf);
		EngineLoop.RunUntilIdle();
		Assert.Single(Directory.GetFiles("Photos", "*.png"));
		Assert.Contains("Photo Album", scene.lblConfirm.text);
		Assert.True(scene.btnSave.gameObject.activeSelf);

		game.Do("call OnButtonShare");
		Assert.Equal("in", scene.pnPopupShare.state);
		game.Do("call OnButtonEmail");
		Assert.True(game.Printed("Mail composer opens with the attachment"));
		Assert.Equal("out", scene.pnPopupShare.state);

		game.Do("call OnButtonBack");
		Assert.Equal("AcceSelect", SceneManager.GetActiveScene().name);
		game.Do("call OnButtonNext", "call OnButtonHome");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheGalleryListsSavedHeroesAndShowHeroShowsOneAsSaved()
	{
		var game = InCompleted().Do("call OnButtonSaveGallery", "call OnButtonHome", "call OnButtonPlay", "tap spBody 1", "call OnButtonNext", "call OnButtonNext", "call OnButtonSaveGallery");
		game.Start().Do("call OnButtonGallery");

		var entries = Game.Scene<Scene_Gallery>().uiGrid.Cast<Transform>().ToArray();
		Assert.Equal(2, entries.Length);
		Assert.Equal(new[] { "body2", "dress1" }, new[] { "spBody", "spDress" }.Select(p => Game.Sprite(entries[0].Find(p).gameObject)));
		Assert.Equal(new Vector3(200, 0, 0), entries[1].position);

		game.Do("tap spBody 1");

		var hero = Game.Scene<Scene_ShowHero>();
		Assert.Equal(new[] { "body2", "dress1", "shoe2", "hair2", "bk4" }, new[] { hero.spBody, hero.spDress, hero.spShoe, hero.spHair, hero.spBG }.Select(Game.Sprite));
		var extras = hero.anchorCenter.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "extra2", "extra1" }, extras.Select(e => Game.Sprite(e.gameObject)));
		Assert.Equal(new[] { new Vector3(-30, 75, 0), Vector3.zero }, extras.Select(e => e.position));
		game.Do("call OnButtonHome");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ShowHeroSavesSharesAndGoesBack()
	{
		var game = InCompleted().Do("call OnButtonSaveGallery", "call OnButtonHome", "call OnButtonGallery", "tap spBody 1", "call OnButtonSave", "call OnButtonSaveGallery");
		var hero = Game.Scene<Scene_ShowHero>();
		hero.OnButtonSavePhotos();
		Assert.False(hero.btnShare.gameObject.activeSelf);
		game.Do("call OnButtonShare", "call OnButtonFacebook");
		Assert.True(hero.btnShare.gameObject.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("numOfHero"));
		Assert.Equal("bk4", PlayerPrefs.GetString("BG2"));
		Assert.Single(Directory.GetFiles("Photos", "*.png"));
		Assert.Equal("out", hero.pnPopupShare.state);

		game.Do("call OnButtonBack");
		Assert.Equal(2, Game.Scene<Scene_Gallery>().uiGrid.Cast<Transform>().Count());
	}
}
