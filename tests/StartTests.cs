// Issue 3 (JOBS rows 1, 2, 20): the start from the splash to the main menu, a restart on the same data folder, and
// the main menu's buttons through the interlude to the scenes they name.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	internal const string Shop = "mainMenuAtlas(0,0.15,0.176,0.176)", Help = "mainMenuAtlas(0.665,0.824,0.176,0.176)";

	/// <summary>Starts the game from the splash (on dir, else a fresh folder) and waits for the main menu.</summary>
	internal static string Boot(string dir = null)
	{
		dir = Play.Start(null, dir);
		Host.Wait(5);
		return dir;
	}
	static int Logged(string text) { return Debug.lines.Count(l => l.Contains(text)); }

	[Fact]
	public void BootReachesTheMenuOnceWithANewProfileAndSessions()
	{
		string dir = Boot();
		Assert.Equal("MainMenu_iOS", Application.loadedLevelName);
		Assert.Contains(Host.Screen(), l => l.StartsWith("texture playButton"));
		Assert.Equal(1, Logged("level_stay(level_id=MainMenu_iOS)"));
		Assert.Equal(1, Logged("Flurry: session started"));
		Assert.True(Logged("Tapjoy: banner shown") > 0);
		Assert.Equal("Player 1", Play.Main.playerName);
		Assert.Equal("Player 1", PlayerPrefs.GetString("Profile1"));
		Assert.True(File.Exists(Path.Combine(dir, "Profile1_SaveData.xml")));
	}

	[Fact]
	public void RestartKeepsTheProfileAndKeyLSaves()
	{
		string dir = Boot();
		Play.Main.nFire = 3;
		Host.Key("l");
		Host.Quit();
		Boot(dir);
		Assert.Equal("Player 1", Play.Main.playerName);
		Assert.Equal(3, Play.Main.nFire);
		Assert.Equal(1, Object.FindObjectsOfType(typeof(MainStateMachine)).Length);
	}

	[Fact]
	public void MenuButtonsGoThroughTheInterludeToTheirScenes()
	{
		foreach (var (button, scene) in new[] { (Shop, "Shop"), ("mainMenuAtlas(0.429,0.647,0.176,0.176)", "HelpScreen"),
			("mainMenuAtlas(0.606,0.647,0.176,0.176)", "Golempedia"), ("mainMenuAtlas(0.311,0.824,0.176,0.176)", "Achievements"),
			("mainMenuAtlas(0.251,0.647,0.176,0.176)", "CreditsScreen") })
		{
			Boot();
			if (scene != "Shop") { Host.Click(Help); Host.Wait(1); }
			Assert.True(Host.Click(button), button);
			Host.Wait(0.5f);
			Assert.Equal("InterludeAndMemoryScreen", Application.loadedLevelName);
			Assert.Equal(scene, Play.Main.targetLevelName);
			Host.Wait(2);
			Assert.Equal(1, Logged("level_stay(level_id=" + scene + ")"));
		}
	}

	[Fact]
	public void PlayStartsTheTutorialOnTheFirstRunElseTheMap()
	{
		string dir = Boot();
		Host.Click("playButton");
		Host.Wait(0.5f);
		Assert.Equal("Crystal01_Tutorial1", Play.Main.targetLevelName);
		Assert.Equal(GolemType.Crystal, Play.Main.currentLevelType);
		Host.Wait(3);   // through the crystal loading screen
		Assert.True(Logged("level_stay(level_id=Crystal01_Tutorial1)") > 0);

		Boot(dir);
		Play.Main.nCrystal = 1;
		Host.Click("playButton");
		Host.Wait(0.5f);
		Assert.Equal("MemoryCleaningScreen", Application.loadedLevelName);
		Host.Wait(2);
		Assert.Equal(1, Logged("level_stay(level_id=NewMapScreen)"));
	}
}
