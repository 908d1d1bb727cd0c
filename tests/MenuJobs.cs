/*
 * Drives the menu scene: saved settings and progress on start, panel buttons, settings kept across
 * a restart, choosing and winning balls, and loading levels, the menu and quitting. Start rewrites
 * the prefs file while Restart keeps it, which the settings test depends on. Random.InitState
 * seeds fix the outcome of a ball purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuJobs : Play
{
	[Fact]
	public void MenuStartLoadsTheSavedSettingsBallAndCoins()
	{
		string output = Start("isSound=1", "isVibrate=1", "ballnumber=3", "stars=12");

		Assert.True(PanelHelper.isSound);
		Assert.True(PanelHelper.isVibrate);
		Assert.Contains("sound: music plays", output);
		Assert.Contains("ads: ready", output);
		Assert.Equal("ball 3", Obj("Menu Ball").GetComponent<Image>().sprite.name);
		Assert.Equal("12 coins", Text("Coins Text"));
	}

	[Fact]
	public void LevelButtonsAndBallIconsUnlockWithProgress()
	{
		// level=1 unlocks only the Level 2 button, which shows the best time saved for level 2;
		// wined_balls=2 unlocks ball icons up to 2.
		Start("level=1", "schotchicSave1=40", "schotchicSave2=55", "wined_balls=2");

		Assert.True(Obj("Level 2").GetComponent<Button>().interactable);
		Assert.Equal("55s", Obj("Level 2").GetComponentInChildren<Text>().text);
		Assert.False(Obj("Level 3").GetComponent<Button>().interactable);
		Assert.Equal("ball 2", Obj("Ball Icon 2").GetComponent<Image>().sprite.name);
		Assert.True(Obj("Ball Icon 2").GetComponent<Button>().interactable);
		Assert.False(Obj("Ball Icon 3").GetComponent<Button>().interactable);
	}

	[Theory]
	[InlineData("OpenLevels", "ClosePanelLevels", "Levels Panel")]
	[InlineData("OpenSetting", "CloseSettingPanel", "Settings Panel")]
	[InlineData("BallsPanelOpen", "BallsPanelClose", "Balls Panel")]
	[InlineData("OpenGetPanel", "ButtonExitToBallPanel", "Get Ball Panel")]
	public void PanelsOpenAndCloseWithABuzz(string open, string close, string panel)
	{
		Start();

		// Each opening and closing button buzzes 35 ms while vibration is on.
		Assert.Contains("buzz 35", Do("click PanelHelper." + open));
		Assert.True(Shown(panel));
		Assert.Contains("buzz 35", Do("click PanelHelper." + close));
		Assert.False(Shown(panel));
	}

	[Fact]
	public void SettingsToggleAreSavedAndHoldAfterARestart()
	{
		Start();
		// A true isSound or isVibrate turns that output off, as the silent click after the restart
		// shows; music stopped before quitting stays off, and the next toggle plays it and saves
		// isMusic as 0.
		Do("click PanelHelper.ButtonEnterToSound", "click PanelHelper.ButtonEnterToVibration");
		Assert.Contains("sound: music stops", Do("click PanelHelper.ButtonToMusic", "quit"));

		string output = Restart();

		Assert.True(PanelHelper.isSound);
		Assert.True(PanelHelper.isVibrate);
		Assert.DoesNotContain("music plays", output);
		Assert.DoesNotContain("buzz", Do("click PanelHelper.OpenLevels"));
		Assert.Contains("sound: music plays", Do("click PanelHelper.ButtonToMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("isMusic", -1));
	}

	[Fact]
	public void AChosenBallShowsInTheMenuAndInALevel()
	{
		Start("wined_balls=5");
		// The chosen ball is saved and shown on the menu ball and on the ball in a level.
		Do("click PanelHelper.ChangerBalls 5");

		Assert.Equal(5, PlayerPrefs.GetInt("ballnumber"));
		Assert.Equal("ball 5", Obj("Menu Ball").GetComponent<Image>().sprite.name);
		Do("click PanelHelper.LevelChangerButton 1");
		Assert.Equal("ball 5", Sprite("Ball"));
	}

	[Fact]
	public void ScenesLoadFromPlayLevelButtonsFinishExitAndQuit()
	{
		Start("level=1");
		// With level 1 reached, LoadLevel opens build index 2; after finishing level 1 it opens
		// the level labelled 2.
		Do("click StaticHelper.LoadLevel");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Do("click PanelHelper.LevelChangerButton 1", "hit Finish", "wait 2", "click StaticHelper.LoadLevel");
		Assert.Equal("2", Text("Level Label"));

		// Reloading after a spent try restores 10 tries; Exit returns to scene 0.
		UseTries(1);
		Do("click StaticHelper.LoadLevel");
		Assert.Equal("Try: 10", Text("Try Text"));
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Do("click PanelHelper.Exit");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

		Do("click PanelHelper.ButtonEnterToSound", "click PanelHelper.ExitGame");
		Assert.True(Engine.quitRequested);
		Assert.Contains("isSound=1", SavedPrefs);
	}

	[Fact]
	public void ABallForTenCoinsIsWonHalfTheTime()
	{
		Start("stars=9");
		// Nine coins are below the price of 10, so nothing is spent and the panel stays hidden.
		Do("click PanelHelper.GetBallMethed 1");
		Assert.Equal(9, PlayerPrefs.GetInt("stars"));
		Assert.False(Shown("Get Ball Panel"));

		Start("stars=25");
		UnityEngine.Random.InitState(1);
		// Seed 1 wins: 25 - 10 = 15 coins and ball 1 unlocked; seed 0 then loses another 10,
		// leaving 5, and shows the standard ball.
		Assert.Contains("sound: win at 0.7", Do("click PanelHelper.GetBallMethed 1"));
		Assert.Equal("15 coins", Text("Coins Text"));
		Assert.True(Shown("Won Text"));
		Assert.Equal("ball 1", Obj("Won Ball").GetComponent<Image>().sprite.name);
		Assert.Contains("wined_balls=1", SavedPrefs);

		UnityEngine.Random.InitState(0);
		Assert.Contains("sound: lose at 0.7", Do("click PanelHelper.GetBallMethed 1"));
		Assert.Equal("5 coins", Text("Coins Text"));
		Assert.True(Shown("Lose Text"));
		Assert.False(Shown("Won Text"));
		Assert.Equal("standard ball", Obj("Won Ball").GetComponent<Image>().sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("wined_balls"));
	}

	[Fact]
	public void ABallForAWatchedVideoCostsNothing()
	{
		Start("stars=3", "wined_balls=4");
		UnityEngine.Random.InitState(1);

		// Method 2 shows a video and unlocks ball 5 without touching the 3 coins.
		Assert.Contains("ad: rewardedVideo shown", Do("click PanelHelper.GetBallMethed 2"));
		Assert.Equal(5, PlayerPrefs.GetInt("wined_balls"));
		Assert.Equal(3, PlayerPrefs.GetInt("stars"));
		Assert.True(Shown("Get Ball Panel"));
	}

	[Fact]
	public void ButtonSoundsPlayUnlessSoundIsOff()
	{
		Start();
		Assert.Contains("sound: button click plays", Do("click PanelHelper.SOUNDButtons"));
		Assert.Contains("sound: win at 0.5", Do("click PanelHelper.SoundWin"));

		Start("isSound=1");
		// With isSound=1 neither the button sound nor the win sound prints.
		Assert.DoesNotContain("sound", Do("click PanelHelper.SOUNDButtons", "click PanelHelper.SoundWin"));
	}
}
