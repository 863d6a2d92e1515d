// JOBS row 5: the profile screen (`--scene ProfileScreen`): create, select, rename and delete profiles, each a
// <Rack>_SaveData.xml plus its name in the prefs, with the state machine holding the selected profile's progress.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileScreenTests
{
	static string dir;

	/// <summary>Opens the screen on a fresh folder; Profile1 ("Player 1", made by the state machine) gets 120 coins.</summary>
	static void Open()
	{
		dir = Play.Start("ProfileScreen");
		Host.Wait(1);
		Play.Main.playerScore = 120;
		Play.Main.Save();
	}
	static void Create(string name)
	{
		Host.Click("506 165");   // the create button of slot 2 (slot 3 draws one with the same text)
		Host.Type(name);
		Host.Key("return");
	}
	static string Xml(string rack) { return Path.Combine(dir, rack + "_SaveData.xml"); }
	static PlayerData Saved(string rack) { return (PlayerData)GameStateXML.LoadXML(rack + "_SaveData.xml"); }

	[Fact]
	public void CreateRefusesEmptyNameCapsAtTenAndSelects()
	{
		Open();
		Host.Click("506 165");
		Host.Key("return");
		Assert.False(File.Exists(Xml("Profile2")));
		Assert.Equal("", PlayerPrefs.GetString("Profile2"));
		Assert.True(Play.Shows("textfield \"\""));

		Host.Type("SecondPlayer");
		Host.Key("return");
		Assert.Equal("SecondPlay", PlayerPrefs.GetString("Profile2"));
		Assert.Equal("Profile2", PlayerPrefs.GetString("ActiveProfile"));
		Assert.Equal("SecondPlay", Saved("Profile2").playerName);
		Assert.Equal(0, Play.Main.playerScore);

		Assert.True(Host.Click("Player 1"));
		Assert.Equal("Profile1", PlayerPrefs.GetString("ActiveProfile"));
		Assert.Equal(120, Play.Main.playerScore);
		Assert.True(Host.Click("SecondPlay"));
		Assert.Equal(PROFILE_RACK.Profile2, ProfileManager.activeProfile);
		Assert.Equal(0, Play.Main.playerScore);
	}

	[Fact]
	public void RenameActiveProfile()
	{
		Open();
		Create("Second");
		Host.Click("Rename");
		for (int i = 0; i < 6; i++) Host.Key("backspace");
		Host.Type("Renamed");
		Host.Key("return");
		Assert.True(Play.Shows("button Renamed"));
		Assert.Equal("Renamed", PlayerPrefs.GetString("Profile2"));
		Assert.Equal("Renamed", Saved("Profile2").playerName);
		Assert.Equal("Player 1", Saved("Profile1").playerName);
	}

	[Fact]
	public void DeleteNeedsConfirmationAndFallsBackToProfile1()
	{
		Open();
		Create("Second");
		Host.Click("Delete");
		Host.Click("Cancel");
		Assert.True(File.Exists(Xml("Profile2")));
		Host.Click("Delete");
		Host.Click("Accept");
		Assert.False(File.Exists(Xml("Profile2")));
		Assert.DoesNotContain(File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt")), l => l.StartsWith("Profile2="));
		Assert.Equal("Profile1", PlayerPrefs.GetString("ActiveProfile"));
		Assert.True(Play.Shows("button Player 1"));
		Assert.Equal(120, Play.Main.playerScore);
	}

	[Fact]
	public void SwitchingKeepsEachProfilesProgressAndMedals()
	{
		Open();
		Play.Main.nCrystal = 1;
		Play.Main.trophiesCrystal[0] = TrophyType.Gold;
		Play.Main.Save();
		Create("Second");
		Play.Main.playerScore = 40;
		Play.Main.nCrystal = 5;
		Play.Main.trophiesCrystal[4] = TrophyType.Silver;
		Play.Main.Save();
		Host.Click("Player 1");
		Play.Main.Save();
		Assert.Equal(120, Saved("Profile1").playerScore);
		Assert.Equal(40, Saved("Profile2").playerScore);
		Assert.Equal(TrophyType.None, Saved("Profile1").trophiesCrystal[4]);
		// medals: gold, silver, bronze labels of slot 1 and slot 2
		Assert.True(Play.Shows("label 1 260 245") && Play.Shows("label 0 164.5 245") && Play.Shows("label 0 70 245"));
		Assert.True(Play.Shows("label 0 580 300") && Play.Shows("label 1 484 300") && Play.Shows("label 0 390 300"));

		File.Delete(Xml("Profile2"));   // a named slot whose file is gone gets a new one, and Profile1 stays active
		Application.LoadLevel("ProfileScreen");
		Host.Wait(1);
		Assert.True(File.Exists(Xml("Profile2")));
		Assert.Equal(PROFILE_RACK.Profile1, ProfileManager.activeProfile);
		Assert.Equal(120, ProfileManager.activePlayerData.playerScore);
	}
}
