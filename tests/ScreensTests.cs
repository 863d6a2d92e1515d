// The menu screens (JOBS rows 13, 15-17): achievements, Golempedia, help and credits, driven through the host.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	static void Load(string scene) { Application.LoadLevel(scene); Host.Wait(2); }

	/// <summary>Clears Crystal level by level: the sixth win unlocks Crystal Conundrum once, pays 50 coins once,
	/// queues one popup that is drawn, and the profile saved with the win holds it.</summary>
	[Fact]
	public void CrystalAchievementUnlockedOnceWithReward()
	{
		string dir = Play.Start("Achievements");
		Host.Frames(3);
		MainStateMachine main = Play.Main;
		main.currentLevelType = GolemType.Crystal;
		for (int i = 0; i < 7; i++)
		{
			main.currentLevelIndex = i;
			main.Win(TrophyType.Bronze, 1);
			Assert.Equal(i >= 5 ? 50 : 0, main.playerScore);
		}
		main.CheckAchievements();
		Assert.Equal(50, main.playerScore);
		Assert.True(main.achievements[(int)Achievement.CrystalConundrum]);
		Assert.False(main.achievements[(int)Achievement.FlamingFiasco]);
		Assert.Equal(1, main.messageSystem.achievementSummaryQueue.length);
		Assert.Contains("<playerScore>50</playerScore>", Play.Profile(dir));
		Host.Wait(1.5f);
		Assert.True(Play.Drawn("label", StaticFunctions.GetAchievementName(Achievement.CrystalConundrum)));
	}

	/// <summary>The final world has three level slots (nPlanet reaches 3): winning them all unlocks Champion.</summary>
	[Fact]
	public void ChampionUnlockedWhenTheFinalWorldIsDone()
	{
		Play.Start("Achievements");
		Host.Frames(3);
		MainStateMachine main = Play.Main;
		main.currentLevelType = GolemType.Planet;
		for (int i = 0; i < 3; i++) { main.currentLevelIndex = i; main.Win(TrophyType.Bronze, 1); }
		Assert.True(main.achievements[(int)Achievement.Champion]);
		Assert.Equal(50, main.playerScore);
	}

	/// <summary>A profile with Crystal done, started again: the first page shows that achievement held and the
	/// others locked; a tap names it, the edge of the screen turns the page, back returns to the main menu.</summary>
	[Fact]
	public void AchievementPagesShowHeldAndLocked()
	{
		string dir = Play.Start("Achievements");
		Host.Frames(3);
		Play.Main.currentLevelType = GolemType.Crystal;
		for (int i = 0; i < 6; i++) { Play.Main.currentLevelIndex = i; Play.Main.Win(TrophyType.Bronze, 1); }
		Host.Quit();
		Play.Start("Achievements", dir);
		Host.Wait(1);
		Assert.True(Play.Drawn("texture", "CrystalConundrum"));
		Assert.False(Play.Drawn("texture", "locked_CrystalConundrum"));
		Assert.True(Play.Drawn("texture", "locked_FlamingFiasco"));
		Assert.True(Host.Click("CrystalConundrum"));
		Assert.True(Play.Drawn("label", StaticFunctions.GetAchievementName(Achievement.CrystalConundrum) + ":"));
		Assert.True(Play.Drawn("label", StaticFunctions.GetAchievementDesc(Achievement.CrystalConundrum)));
		Host.Click("1000 384");
		Assert.True(Play.Drawn("label", "2/3"));
		Assert.True(Play.Drawn("texture", "locked_FireMastery"));
		Host.Wait(1);
		Host.Click("20 384");
		Assert.True(Play.Drawn("label", "1/3"));
		Host.Click("backButton");
		Host.Wait(4);
		Assert.Equal("MainMenu_iOS", Application.loadedLevelName);
	}

	/// <summary>Opened from the map for Lava, the screen shows the Lava golem; Earth plus Water fuse into Nature;
	/// back goes to the map it came from.</summary>
	[Fact]
	public void GolempediaOpensOnItsWorldAndFusesTwoElements()
	{
		Play.Start("Golempedia");
		Host.Frames(3);
		Play.Main.helpGolemType = GolemType.Lava;
		Play.Main.previousLevelName = "NewMapScreen";
		Load("Golempedia");
		Host.Wait(2);
		Assert.True(Play.Drawn("label", StaticFunctions.GetGolemName(GolemType.Lava)));
		Assert.True(Play.Drawn("texture", "portraitLava"));
		Host.Click("mainMenuAtlas(0.532,0.474,0.172,0.171)");
		Host.Click("golemEarth");
		Host.Wait(1);
		Assert.True(Play.Drawn("label", StaticFunctions.GetGolemName(GolemType.Earth)));
		Host.Click("golemWater");
		Host.Wait(3);
		Assert.True(Play.Drawn("label", StaticFunctions.GetGolemName(GolemType.Nature)));
		Assert.True(Play.Drawn("texture", "portraitNature"));
		Host.Click("mainMenuAtlas(0.532,0.474,0.172,0.171)");
		Host.Click("backButton");
		Assert.Equal("NewMapScreen", Play.Main.targetLevelName);
	}

	[Fact]
	public void HelpPagesTurnWithArrowsAndBackGoesToMenu()
	{
		Play.Start("HelpScreen");
		Host.Wait(1);
		Assert.False(Play.Drawn("texture", "leftArrowTexture"));
		Host.Click("rightArrowTexture");
		Host.Click("rightArrowTexture");
		Assert.True(Play.Drawn("texture", "helpPage2"));
		Host.Click("leftArrowTexture");
		Assert.True(Play.Drawn("label", "2/5"));
		Host.Click("backArrowTexture");
		Host.Wait(4);
		Assert.Equal("MainMenu_iOS", Application.loadedLevelName);
	}

	/// <summary>Dragged up, the credits speed on to their end: 100 coins and the flag, saved; the second time
	/// (after a restart) nothing more.</summary>
	[Fact]
	public void CreditsCoinsOncePerProfile()
	{
		string dir = Play.Start("CreditsScreen");
		Host.Frames(3);
		Host.Drag("bkg", 0, -300);
		Host.Wait(6);
		Assert.Equal(100, Play.Main.playerScore);
		Assert.True(Play.Main.IsFoundCreditsExtraCoins());
		Assert.Contains("<playerScore>100</playerScore>", Play.Profile(dir));
		Host.Quit();
		Play.Start("CreditsScreen", dir);
		Host.Frames(3);
		Host.Drag("bkg", 0, -300);
		Host.Wait(6);
		Assert.Equal(100, Play.Main.playerScore);
		Assert.DoesNotContain(Debug.lines, l => l.Contains("achievement_id=50"));
	}
}
