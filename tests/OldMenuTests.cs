// Issues 12 and 16 (JOBS row 19): the older menus: the title menu's New, the golem carousel of MainMenu_Planet, and the
// zone buttons and back button of MapScreen.
using System.Linq;
using UnityEngine;
using Xunit;

public class OldMenuTests
{
	static bool Active(string name) { return Runtime.objects.Any(g => g.name == name && g.activeInHierarchy); }
	static string Rect(string name) { return Host.Screen().Last(l => l.StartsWith("guitexture " + name + " ")); }

	/// <summary>Boots with one Crystal level done and loads the scene.</summary>
	static void Open(string scene)
	{
		StartTests.Boot();
		Play.Main.nCrystal = 1;
		Application.LoadLevel(scene);
		Host.Wait(1);
	}

	[Fact]
	public void TheCarouselTurnsAndOpensTheLevelSelectionOfAnOpenWorldOnly()
	{
		Open("MainMenu_Planet");
		Host.Click("styleNew");
		Host.Wait(1);
		Assert.DoesNotContain(Host.Screen(), l => l.StartsWith("button styleNew"));
		string before = Rect("buttons_Mist");
		Host.Drag("buttons_Mist", 300, 0);
		Host.Wait(2);
		Assert.NotEqual(before, Rect("buttons_Mist"));
		Host.Click("offTexture_Lava");            // locked: Earth and Fire not done
		Host.Wait(1);
		Assert.Equal("MainMenu_Planet", Application.loadedLevelName);
		Host.Click("buttons_Mud");                 // open from the start for a non-premium player
		Host.Wait(1);
		Assert.Equal("LevelSelection_Mud", Application.loadedLevelName);
	}

	[Fact]
	public void AZoneButtonOpensTheLevelSelectionOfAnOpenWorldOnly()
	{
		Open("MapScreen");
		Host.Click("locked_Earth");
		Assert.False(Active("LevelsEarth"));
		Host.Click("button_Crystal");
		Assert.True(Active("LevelsCrystal"));
		Assert.False(Active("Zones"));
		Assert.Contains(Host.Screen(), l => l.StartsWith("texture levels1 "));
	}

	/// <summary>The final world opens past 60 levels done over all the other worlds, Sand's counted.</summary>
	[Fact]
	public void ThePlanetZoneCountsEveryOtherWorld()
	{
		Open("MapScreen");
		MainStateMachine main = Play.Main;
		main.nCrystal = 7; main.nAir = 6; main.nDarkness = 6; main.nEarth = 6; main.nFire = 6;
		main.nWater = 6; main.nNature = 6; main.nMud = 6; main.nLava = 5; main.nIce = 6;   // 60
		main.nSand = 6;
		Host.Wait(1);
		Assert.Contains(Host.Screen(), l => l.StartsWith("button button_Planet "));
	}

	[Fact]
	public void TheZoneMapsBackButtonShowsTheTitleMenu()
	{
		Open("MapScreen");
		Host.Click("backButton");
		Host.Wait(1);
		Assert.False(Active("MainMenuMap"));
		Assert.Contains(Host.Screen(), l => l.StartsWith("button styleNew"));
	}
}
