// Issue 6 (JOBS rows 6, 7): the world map, a world's level selection, the loading screen and the genuine check.
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	static int Count(string prefix) { return Host.Screen().Count(l => l.StartsWith(prefix)); }

	/// <summary>Boots to the main menu with that much Crystal progress (the tutorials are level 0).</summary>
	static void Boot(int nCrystal)
	{
		StartTests.Boot();
		Play.Main.nCrystal = nCrystal;
	}

	[Fact]
	public void PlayReachesTheMapAndCrystalsLevelSelectionThenBack()
	{
		Boot(1);
		Host.Click("playButton");
		Host.Wait(3);
		Assert.Equal("NewMapScreen", Application.loadedLevelName);
		Assert.Equal(1, Count("label 0/100 "));
		Assert.Equal(1, Count("texture coinsIcon "));
		var map = Object.FindObjectOfType(typeof(WorldMap)) as WorldMap;
		Host.Click("319 534");                       // Earth: locked below 3 Crystal levels, not drawn
		Assert.Equal(0, map.menuMode);
		Host.Click("golems_Crystal");
		Assert.Equal(1, map.menuMode);
		Host.Click("Play");
		Host.Wait(1);
		Assert.Equal("LevelSelection_Crystal", Application.loadedLevelName);
		Assert.Equal(1, Count("texture levels0 "));
		Assert.Equal(1, Count("texture levels1 "));
		Assert.Equal(5, Count("texture locked "));
		Host.Key("escape");
		Host.Wait(3);
		Assert.Equal("NewMapScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelPressLoadsItsLoadingScreenThenItsSceneAndLockedLevelsStayLocked()
	{
		Boot(1);
		Application.LoadLevel("LevelSelection_Crystal");
		Host.Wait(1);
		Host.Click("locked");
		Host.Wait(1);
		Assert.Equal("LevelSelection_Crystal", Application.loadedLevelName);
		Host.Click("levels1");
		Assert.Equal("LoadingScreenCrystal", Application.loadedLevelName);
		Assert.Equal(1, Play.Main.currentLevelIndex);
		Host.Wait(1);
		Assert.Equal("Crystal1x_Castle_Switch", Play.Main.levelName);
		Assert.True(Application.loadedLevelName == "Crystal1x_Castle_Switch" || Debug.lines.Any(l => l.Contains("'Crystal1x_Castle_Switch'")));
	}

	/// <summary>The stand-in is not genuine: past 20 levels done a level press leads to the pirates' screen.</summary>
	[Theory]
	[InlineData(20, "LoadingScreenCrystal")]
	[InlineData(21, "LoadingScreenPirates")]
	public void TheGenuineCheckSendsProfilesPast20LevelsToThePiratesScreen(int done, string screen)
	{
		Boot(7);
		Play.Main.nEarth = 6; Play.Main.nWater = 6; Play.Main.nAir = done - 19;
		Application.LoadLevel("LevelSelection_Crystal");
		Host.Wait(1);
		Host.Click("levels1");
		Assert.Equal(screen, Application.loadedLevelName);
		Assert.True(Play.Main.isHacked);
		Host.Wait(1);
		Assert.Equal(done > 20 ? "DRMScene" : "Crystal1x_Castle_Switch", Play.Main.levelName);
	}
}
