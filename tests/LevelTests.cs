// Playing a level to its end (JOBS rows 8 and 11), driven through the host on the plain level it lays out.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	const string Level = "Crystal1x_Castle_Switch";   // Crystal, level index 1
	static LevelStateMachine State { get { return (LevelStateMachine)Object.FindObjectOfType(typeof(LevelStateMachine)); } }
	static Golem Golem { get { return (Golem)Object.FindObjectOfType(typeof(Golem)); } }
	/// <summary>Runs until the golem has delivered the rune (or s seconds have passed).</summary>
	static void UntilDelivered(float s) { for (int i = 0; i < s * 30 && State.nRunes > 0; i++) Host.Frame(); }

	/// <summary>After the countdown the golem walks over the switch (the gate lowers), takes the rune and
	/// brings it to the altar: gold for the time left, the score screen shows this win's coins and time, the
	/// coins, medal, survival heart and next level are in the saved profile.</summary>
	[Fact]
	public void LevelWonFromItsStart()
	{
		string dir = Play.Start(Level);
		Host.Wait(3.5f);
		Assert.Equal(GolemState.Paused, Golem.state);
		Host.Wait(1.5f);
		Assert.Equal(GolemState.AutoWalk, Golem.state);
		Assert.True(Golem.transform.position.z > 0.5f);
		UntilDelivered(20);
		Assert.Equal(new Vector3(6, -3, 10), Runtime.objects.First(g => g.name == "Gate").transform.position);
		Assert.Equal(0, State.nRunes);
		Assert.Equal(TrophyType.Gold, State.trophiesWonSoFar);
		MainStateMachine main = Play.Main;
		Assert.Equal(TrophyType.Gold, main.trophiesCrystal[1]);
		Assert.True(main.survivalCrystal[1]);
		Assert.True(main.achievements[(int)Achievement.Heart1]);
		Assert.Equal(1, main.nCrystal);
		Assert.Equal(20 + 50, main.playerScore);
		Assert.Contains("<playerScore>70</playerScore>", Play.Profile(dir));
		Host.Wait(7);
		Assert.True(Play.Drawn("texture", "medalGold"));
		Assert.True(Play.Drawn("label", "20"));
		Assert.True(Play.Drawn("label", "1:53"));
	}

	/// <summary>Turned aside by a swipe, the golem never reaches the rune: when the hourglass runs out the level
	/// is a fail (no medal, coins or heart, reported once, not at the level's load), the fail screen and its
	/// summary show; Retry loads the level again.</summary>
	[Fact]
	public void LevelFailedOnTimeThenRetry()
	{
		string dir = Play.Start("Earth_02_Fountain");
		Host.Wait(4.6f);
		Assert.DoesNotContain(Debug.lines, l => l.Contains("event fail("));
		Assert.True(Host.Drag("Golem", 200, 0));
		Host.Wait(2);
		Assert.True(Golem.transform.forward.x > 0.9f);
		Host.Wait(125);
		Assert.Equal(1, State.nRunes);
		Assert.True(Play.Drawn("texture", "earth_fail"));
		Assert.Single(Debug.lines, l => l.Contains("event fail(level_id=Earth_02_Fountain)"));
		MainStateMachine main = Play.Main;
		Assert.Equal(TrophyType.None, main.trophiesEarth[2]);
		Assert.False(main.survivalEarth[2]);
		Assert.Equal(0, main.playerScore);
		Host.Wait(6);
		Assert.False(Play.Drawn("texture", "buttonNextIcon"));
		Assert.True(Host.Click("buttonRetryIcon"));
		Assert.True(main.isRetryingLevel);
		Assert.Equal("Earth_02_Fountain", Runtime.loadedLevel);
		Assert.Equal(120, State.timeRemaining);
	}

	/// <summary>The summary after a win: Next goes through the interlude to the table's next level with the
	/// index moved on (the stay in the level left is ended); Map (on a second win) to the world's level
	/// selection; Retry reloads the level.</summary>
	[Fact]
	public void SummaryNextMapAndRetry()
	{
		Play.Start(Level);
		Host.Wait(29);
		Assert.True(Host.Click("buttonNextIcon"));
		MainStateMachine main = Play.Main;
		Assert.Equal(2, main.currentLevelIndex);
		Assert.Equal(StaticFunctions.GetNextLevelName(GolemType.Crystal, 1), main.targetLevelName);
		Assert.Equal("InterludeAndMemoryScreen", Runtime.loadedLevel);
		Host.Wait(3);
		Assert.Equal(main.targetLevelName, Runtime.loadedLevel);
		Assert.Contains(Debug.lines, l => l.EndsWith("timed event ended level_stay(level_id=" + Level + ")"));
		Host.Wait(29);
		Assert.True(Host.Click("buttonMapIcon"));
		Assert.Equal(StaticFunctions.GetLevelSelectionScene(GolemType.Crystal), main.targetLevelName);
		Application.LoadLevel(Level);
		Host.Wait(29);
		Assert.True(Host.Click("buttonRetryIcon"));
		Assert.Equal(Level, Runtime.loadedLevel);
		Assert.True(main.isRetryingLevel);
	}

	/// <summary>The medal by time left and runes: one of two runes delivered with over 30 s left is silver
	/// (gold needs every rune), kept when the clock then runs out; the only rune with under 60 s left is silver,
	/// with under 30 s bronze, then gold. Each win pays the medal's coins less what the level already paid.</summary>
	[Fact]
	public void MedalRules()
	{
		Play.Start(Level);
		MainStateMachine main = Play.Main;
		Host.Wait(1);
		State.RegisterRune();
		UntilDelivered(20);
		Assert.Equal(1, State.nRunes);
		Assert.Equal(TrophyType.Silver, State.trophiesWonSoFar);
		Host.Wait(122);
		Assert.Equal(TrophyType.Silver, main.trophiesCrystal[1]);
		Assert.Equal(5 + 50, main.playerScore);
		foreach (var c in new[] { (45f, TrophyType.Silver), (10f, TrophyType.Bronze) })
		{
			Application.LoadLevel(Level);
			Host.Wait(5);
			State.timeRemaining = c.Item1;
			UntilDelivered(20);
			Assert.Equal(c.Item2, State.trophiesWonSoFar);
			Assert.Equal(55, main.playerScore);
		}
		Assert.Equal(TrophyType.Silver, main.trophiesCrystal[1]);
		Application.LoadLevel(Level);
		Host.Wait(5);
		UntilDelivered(20);
		Assert.Equal(TrophyType.Gold, State.trophiesWonSoFar);
		Assert.Equal(55 + 20 - 5, main.playerScore);
	}
}
