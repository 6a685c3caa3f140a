/*
 * Starts the game through the Game harness and checks the main menu: the active scene, the play
 * button state, the music clip, the starting 1000 coins and the service log lines. The second test
 * drives menu actions as "call" and "key" commands, then reads button states, the mute flag, the
 * screenshot file and the printed output.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void TheStartShowsTheMenuPlaysMusicAndSetsUpTheServices()
	{
		var game = new Game().Start();

		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("in", Game.Scene<Scene_MainMenu>().btnPlay.state);
		var music = Game.Scene<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("MainMusic", music.clip.name);
		Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
		Assert.True(game.Printed("CrossPromo: Descriptor downloaded"));
		Assert.True(game.Printed("OnInitialized: PASS"));
		Assert.True(game.Printed("HandleRewardBasedVideoLoaded"));
	}

	[Fact]
	public void TheMenuButtonsBarsAndScreenshotKey()
	{
		var game = new Game().Start();
		var menu = Game.Scene<Scene_MainMenu>();

		game.Do("call OnButtonAudio");
		Assert.True(Game.Scene<AudioSource>().mute);
		// Toggling audio a second time unmutes it; the show-ads call prints an interstitial line
		// and key T writes Screenshot.png.
		game.Do("call OnButtonAudio", "call OnButtonShowAds", "key T");
		Assert.False(Game.Scene<AudioSource>().mute);
		Assert.True(game.Printed("Interstitial ad shows"));
		Assert.True(File.Exists("Screenshot.png"));

		// After the four bar calls all six menu items are out; one more left-bar call brings the
		// restore button back in.
		game.Do("call OnButton_LeftBar", "call OnButton_TopBar", "call OnButton_BottomBar", "call OnButton_RightBar");
		Assert.All(new[] { menu.btnRestore, menu.spLogo, menu.btnMore, menu.btnUnlockAll, menu.btnGallery, menu.btnPlay }, b => Assert.Equal("out", b.state));
		game.Do("call OnButton_LeftBar");
		Assert.Equal("in", menu.btnRestore.state);

		game.Do("call OnButtonGallery");
		Assert.Equal("Gallery", SceneManager.GetActiveScene().name);
		game.Do("call OnButtonHome", "call OnButtonPlay");
		Assert.Equal("CharSelect", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Regex.Matches(game.Output.ToString(), "Interstitial ad shows").Count);
		Assert.Single(Regex.Matches(game.Output.ToString(), "Music: MainMusic"));
	}
}
