// Issue 2: the profile store (ProfileManager over GameStateXML) and MainStateMachine.Win, through the game's own calls.
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileStoreTests
{
	[Fact]
	public void ProfileIsCreatedSavedReadBackAndDeleted()
	{
		string dir = Play.Start("Empty");
		// nFire is set on the returned object after creation, so reading 4 back later shows the
		// save wrote this live object.
		PlayerData made = ProfileManager.CreateProfile(PROFILE_RACK.Profile2, "Ann", false, true);
		made.nFire = 4;
		ProfileManager.SaveActiveProfile();
		// The save file is named after the profile slot plus "_SaveData.xml" and lies in the
		// folder that Play.Start returned.
		Assert.True(File.Exists(Path.Combine(dir, "Profile2_SaveData.xml")));
		Assert.Equal("Profile2", PlayerPrefs.GetString("ActiveProfile"));
		Assert.Equal("Ann", PlayerPrefs.GetString("Profile2"));

		ProfileManager.activePlayerData = null;   // the cache dropped: the next read comes from the file
		PlayerData read = ProfileManager.GetActivePlayerData();
		// A different object proves the data was rebuilt from the file rather than taken from a
		// cached copy.
		Assert.NotSame(made, read);
		Assert.Equal("Ann", read.playerName);
		Assert.Equal(4, read.nFire);

		ProfileManager.DeleteActiveProfile();
		Assert.False(GameStateXML.CheckFile("Profile2_SaveData.xml"));
		Assert.Equal("", PlayerPrefs.GetString("Profile2"));
		Assert.Null(ProfileManager.activePlayerData);
		// Once the active profile is deleted, its name key is emptied, the cache is cleared, and
		// Profile1 becomes the active slot.
		Assert.Equal(PROFILE_RACK.Profile1, ProfileManager.GetActiveProfile());
	}

	[Fact]
	public void UnreadableFileIsReplacedByFreshData()
	{
		string dir = Play.Start("Empty");
		// The XML is cut off mid-element, so it cannot be parsed.
		File.WriteAllText(Path.Combine(dir, "Profile1_SaveData.xml"), "<PlayerData><nFire>x");
		PlayerData pd = ProfileManager.LoadProfile(PROFILE_RACK.Profile1, true);
		Assert.Equal(0, pd.nFire);
		Assert.Same(pd, ProfileManager.activePlayerData);
		// A parsable file afterwards shows that the fresh data replaced the broken file on disk.
		Assert.NotNull(GameStateXML.LoadXML("Profile1_SaveData.xml"));
	}

	[Fact]
	public void WinRaisesTheCounterKeepsTheBetterMedalAndSaves()
	{
		StartTests.Boot();
		MainStateMachine main = Play.Main;
		main.currentLevelType = GolemType.Crystal;
		main.currentLevelIndex = 0;
		main.Win(TrophyType.Silver, 0);
		Assert.Equal(1, main.nCrystal);
		main.Win(TrophyType.Bronze, 0);   // replaying with a worse medal
		// Winning level 0 again does not raise the counter, and the better medal, Silver, stays
		// over Bronze.
		Assert.Equal(1, main.nCrystal);
		Assert.Equal(TrophyType.Silver, main.trophiesCrystal[0]);

		// Reading the file directly rather than the cache proves that Win saved the profile.
		var saved = (PlayerData)GameStateXML.LoadXML("Profile1_SaveData.xml");
		Assert.Equal(1, saved.nCrystal);
		Assert.Equal(TrophyType.Silver, saved.trophiesCrystal[0]);
	}
}
