// The pause menu, the mini-bar items and the tutorials (JOBS rows 9, 10, 12), driven through the host on the plain level.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseItemsTutorialTests
{
	const string Level = "Crystal1x_Castle_Switch";   // Crystal, level index 1; next: Crystal4x_GolemPoker
	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	static LevelStateMachine State { get { return Find<LevelStateMachine>(); } }

	/// <summary>A drag that only ends on the pause button does not pause; the pause button opens the menu and
	/// stops the hourglass; the sound button switches sound off; Close resumes (with the sound off); Escape
	/// pauses too.</summary>
	[Fact]
	public void PauseSoundAndClose()
	{
		Play.Start(Level);
		Host.Wait(5);
		Assert.True(Host.Drag("1004 384", 0, 364));
		Assert.False(State.paused);
		Assert.True(Host.Click("pauseTexture"));
		Assert.True(Find<InGameMenu>().enabled);
		Assert.True(State.paused);
		float left = State.timeRemaining;
		Host.Wait(3);
		Assert.Equal(left, State.timeRemaining);
		Assert.True(Host.Click("audioOn"));
		Assert.False(Play.Main.audioOn);
		Assert.True(Host.Click("btClose0"));
		Assert.False(Find<InGameMenu>().enabled);
		Assert.False(State.paused);
		Assert.Equal(0, AudioListener.volume);
		Host.Wait(3);
		Assert.True(State.timeRemaining < left);
		Host.Key("escape");
		Assert.True(State.paused);
	}

	/// <summary>Skip spends the one skip item (saved) and loads the next level; with none left the button is
	/// greyed and does nothing; on a level already done it is Next, which spends nothing.</summary>
	[Fact]
	public void SkipWithAndWithoutItem()
	{
		string dir = Play.Start(Level);
		Play.Main.itemSkipLevel = 1;
		Play.Main.Save();
		Host.Wait(5);
		Host.Click("pauseTexture");
		Assert.True(Play.Drawn("label", "x1"));
		Assert.True(Host.Click("skipLevel"));
		Host.Wait(2);
		Assert.Equal("Crystal4x_GolemPoker", Application.loadedLevelName);
		Assert.Equal(0, Play.Main.itemSkipLevel);
		Assert.Equal(2, Play.Main.currentLevelIndex);
		Assert.Contains("<itemSkipLevel>0</itemSkipLevel>", Play.Profile(dir));
		Assert.Contains(Debug.lines, l => l.Contains("event skip("));

		Host.Wait(5);
		Host.Click("pauseTexture");
		Assert.True(Play.Drawn("label", "x0"));
		Host.Click("skipLevel");
		Host.Wait(2);
		Assert.Equal("Crystal4x_GolemPoker", Application.loadedLevelName);
		Assert.True(Find<InGameMenu>().enabled);

		Play.Main.nCrystal = 5;                      // this level is already done: Next
		Host.Wait(1);
		Assert.True(Host.Click("nextLevel"));
		Host.Wait(2);
		Assert.Equal("Crystal1x_Assault", Application.loadedLevelName);
		Assert.Equal(0, Play.Main.itemSkipLevel);
	}

	/// <summary>From the open mini-bar: Extra time adds 30 s at once; Telekinesis switches the tapped switch (and
	/// it stays switched); Death touch kills a tapped enemy golem for good; each spends one, saved and reported;
	/// with none left an item can't be selected and a tap does nothing.</summary>
	[Fact]
	public void ItemsTheirEffectAndCount()
	{
		string dir = Play.Start(Level);
		MainStateMachine main = Play.Main;
		main.itemExtraTime = main.itemDeathTouch = main.itemTelekinesis = 1;
		main.Save();
		Host.Wait(5);
		Host.Click("10 760");                        // the chest
		Assert.Equal((int)PANEL_STATE.open, Find<MiniBar>().state);
		Host.Wait(1);

		float left = State.timeRemaining;
		Host.Click("20 180");                        // Extra time
		Assert.Equal(left + 30 - 1, State.timeRemaining, 0);   // UpdateHourGlass, redrawing it, also ticks a second
		Assert.Equal(0, main.itemExtraTime);
		Assert.Contains("<itemExtraTime>0</itemExtraTime>", Play.Profile(dir));
		Assert.Contains(Debug.lines, l => l.Contains("item_use(item_id=" + (int)ShopItem.ExtraTime));

		var sw = Find<CommonSwitch>();
		bool was = sw.switchState;
		Host.Click("20 20");                         // Telekinesis
		Host.Click("Switch");
		Assert.Equal(!was, sw.switchState);
		Assert.Equal(0, main.itemTelekinesis);
		Host.Click("20 20");                         // none left: not selected, the tap does nothing
		Host.Click("Switch");
		Assert.Equal(!was, sw.switchState);

		Host.Click("20 100");                        // Death touch
		Host.Click("EnemyGolem");
		Assert.Equal(0, main.itemDeathTouch);
		Host.Wait(3);
		Assert.DoesNotContain(Runtime.objects, g => g.name == "EnemyGolem");
		Assert.Contains("<itemDeathTouch>0</itemDeathTouch>", Play.Profile(dir));
	}

	/// <summary>Tutorial 1, its dialogs closed by a tap or on their time, gives one skip item and goes on to
	/// tutorial 2; played again on the same profile it gives nothing.</summary>
	[Fact]
	public void TutorialGivesItsItemOnce()
	{
		string dir = Play.Start("Crystal01_Tutorial1");
		for (int pass = 0; pass < 2; pass++)
		{
			var t = Find<Tutorial1>();
			for (int i = 0; i < 4000 && Application.loadedLevelName == "Crystal01_Tutorial1"; i++)
			{
				Host.Frame();
				if (t.tutorialPhase == 1 && i % 60 == 0) Host.Click("dialogClose");
			}
			Assert.Equal("Crystal02_Tutorial2", Application.loadedLevelName);
			Assert.Equal(1, Play.Main.itemSkipLevel);
			Assert.Contains("<tutorialExtraItem>true</tutorialExtraItem>", Play.Profile(dir));
			Application.LoadLevel("Crystal01_Tutorial1");
			Host.Frame();
		}
	}

	/// <summary>The second tutorial: the camera turned (keys) and tilted (right drag), the dialogs closed by taps,
	/// the last one too: one extra-time item is given and the map is loaded.</summary>
	[Fact]
	public void SecondTutorialGivesExtraTimeAndLeadsToTheMap()
	{
		string dir = Play.Start("Crystal02_Tutorial2");
		Host.Wait(8);
		for (int i = 0; i < 4; i++) Host.Key("e");
		Host.Wait(1);
		Assert.True(Host.Drag("512 384", 0, -300, 1));
		for (int i = 0; i < 8 && Application.loadedLevelName == "Crystal02_Tutorial2"; i++) { Host.Click("dialogClose"); Host.Wait(3); }
		Assert.Equal("NewMapScreen", Application.loadedLevelName);
		Assert.Equal(1, Play.Main.itemExtraTime);
		Assert.Contains("<tutorialExtraItem2>true</tutorialExtraItem2>", Play.Profile(dir));
	}
}
