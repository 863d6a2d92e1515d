using System;
using UnityEngine;

[Serializable]
public class ProfileManager {

	// defines all needed keys for the PlayerPref.xxx system
	[NonSerialized]
	static public string KEY_ACTIVE_PROFILE = "ActiveProfile";
	
	// defines the file name suffix for all saved data (concatenates at the end of each rack name)
	[NonSerialized]
	static public string KEY_PLAYERDATA_FILENAME_SUFFIX = "_SaveData.xml";

	[NonSerialized]
	static public PROFILE_RACK activeProfile = PROFILE_RACK.ProfileNone;
	[NonSerialized]
	static public PlayerData activePlayerData;

	// Gets the user account name from System Information (i.e. OS USER ID)
	static public string GetDefaultUserName() {
		
		// Fallback name for device types not listed below.
		string userName = "Player1";
		
		switch(SystemInfo.deviceType){

			case DeviceType.Console: {
				userName = System.Environment.UserName;
				break;
			}		
			case DeviceType.Desktop: {
				userName = System.Environment.UserName;
				break;
			}		
			case DeviceType.Handheld:{
				userName = System.Environment.UserName;
				break;			
			}
		}

		return userName;
	}

	/// <summary>
	/// Determines whether there is an active profile with its data loaded in memory.
	/// </summary>
	static public bool IsThereActiveProfile() {

		bool isActive = activeProfile != PROFILE_RACK.ProfileNone;

		if(isActive) {
			isActive = activePlayerData != null;
		}

		return isActive;
	}
	
	/// <summary>
	/// Gets the active profile's save data rack. If nothing is found it will return PROFILE_RACK.ProfileNone
	/// </summary>
	static public PROFILE_RACK GetActiveProfile() {
	
		// Returns an empty string when the key is absent, which maps to ProfileNone.
		string activeRack = PlayerPrefs.GetString(KEY_ACTIVE_PROFILE);
		
		PROFILE_RACK pr;

		if(string.Empty == activeRack)
			pr = PROFILE_RACK.ProfileNone;
		else {			
			switch(activeRack){			
				case "Profile1": 
					pr = PROFILE_RACK.Profile1;
					break;
				case "Profile2": 
					pr = PROFILE_RACK.Profile2;
					break;
				case "Profile3": 
					pr = PROFILE_RACK.Profile3;
					break;
				default:
					// An unknown stored name yields the enum's zero value.
					pr = new PROFILE_RACK();
					break;
			}
		}

		
		return pr;
	}
	
	static public PlayerData GetActivePlayerData() {

		PlayerData playerData = null;
		
		// A cached profile is returned as is, without rereading the file.
		if(activePlayerData != null) { 			
			playerData = activePlayerData;						
		}
		else {
			PROFILE_RACK rack = GetActiveProfile();		
			
			playerData = LoadProfile(rack,true);
		}
		
		return playerData;		
	}
	
	/// <summary>
	/// Gets the profiles data.
	/// </summary>
	/// <returns>
	/// An array of PlayerData - 1 per each slot in the Save/Load Game screen.
	/// </returns>
	static public PlayerData[] GetProfilesData() {

		string[] profiles = GetProfiles();

		PlayerData[] profilesData = new PlayerData[profiles.Length];

		for(int i = 0; i < profiles.Length; i++) {

			string profileName = profiles[i];

			// Only the first slot is ever replaced by "empty" in GetProfiles; the other slots come
			// back as empty strings and rely on IsRackEmpty below.
			if(!profileName.Equals("empty")){
				
				// if there is an active profile, then read from memory the values if we find for it.
				if(i+1 == (int)activeProfile)
					profilesData[i] = activePlayerData;
				else if(!IsRackEmpty((PROFILE_RACK)(i+1)))
					profilesData[i] = LoadProfile((PROFILE_RACK)(i+1), false);
			
			}
			
		}

		return profilesData;
	}
	
	/// <summary>
	/// Sets the current active profile with the data rack given as a parameter. Nothing is done
	/// if PROFILE_RACK.ProfileNone is given.
	/// </summary>
	/// <param name='rack'>
	/// Current Active Profile. No data is loaded here! You need to call LoadActiveProfile
	/// </param>
	static public void SetActiveProfile( PROFILE_RACK rack) {
	
		// Cannot set any rack has active
		if(rack == PROFILE_RACK.ProfileNone)
			return;
						
		// The enum name doubles as the player prefs key and the save file prefix.
		string nameProfile = "" + rack;
		activeProfile = rack;
		PlayerPrefs.SetString(KEY_ACTIVE_PROFILE, nameProfile);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Determines whether a specific save data rack is empty (according to PlayerPrefs). It cannot determine
	/// whether the serialize versions contains saved GameData. Sanity check must be done outside this function.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the rack is empty; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='rack'>
	/// specific rack to check
	/// </param>
	static public bool IsRackEmpty(PROFILE_RACK rack){

		// The slot counts as empty when no name is stored under its rack key, whether or not an
		// XML file exists.
		string nameProfile = "" + rack;
		string gameDataFile = PlayerPrefs.GetString(nameProfile);
		
		return (gameDataFile.Equals(string.Empty));
	}

	/// <summary>
	/// Gets all the profile names for all existing save data rack
	/// </summary>
	/// <returns>
	/// An array with all the profile names.
	/// </returns>
	static public string[] GetProfiles() {
		
		string[] profileNames = new string[3];
		
		for(int i = 1; i <= 3; i++) {
		
			string profileKey = "Profile"+i;
			string profileData = PlayerPrefs.GetString(profileKey);
			
			// in case there was no reference in the first slot, then use 'empty' value for nothing stored, otherwise use the value returned 			
			profileData = (1 == i && string.Empty.Equals(profileData)) ? "empty" : profileData;
			
			profileNames[i - 1] = profileData;
		}
		
		return profileNames;
	}
	
	/// <summary>
	/// Updates the profiles.
	/// </summary>
	/// <param name='profileNames'>
	/// Profile names.
	/// </param>
	static public void UpdateProfiles(string[] profileNames) {

		for(int i = 1; i <= 3; i++){
		
			string rack = "Profile" + i;
			// Needs at least three names; fewer throws.
			string name = profileNames[i - 1];

			PlayerPrefs.SetString(rack,name);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Updates the profile in player preference.
	/// </summary>
	/// <param name='rack'>
	/// Rack.
	/// </param>
	/// <param name='profileName'>
	/// Profile name.
	/// </param>
	static public void UpdateProfileInPlayerPreference(PROFILE_RACK rack, string profileName) {
		string nameProfile = "" + rack;
			
		// Does not call PlayerPrefs.Save, so the name is only written when something saves prefs
		// later.
		PlayerPrefs.SetString(nameProfile,profileName);
	}
	
	/// <summary>
	/// Creates a new player slot that can hold game data (see GameStateXML.cs CreateXML method). If the rack
	/// may be overridden it will change the data in-memory (PlayerData class) to the new created
	/// one
	/// </summary>
	/// <param name='rack'>
	/// Rack.
	/// </param>
	/// <param name='profileName'>
	/// Profile name.
	/// </param>
	static public PlayerData CreateProfile(PROFILE_RACK rack, string profileName, bool saveWhenCreated, bool overrideRack) {

		PlayerData playerData = null;

		// Without overrideRack no data is created and null is passed to SaveProfile, which then
		// reads playerName from it.
		if(overrideRack){
			
			playerData = new PlayerData(profileName);
			// Records the quality level in use when the profile is made.
			playerData.defaultQuality = QualitySettings.GetQualityLevel();
			
			activePlayerData = playerData;
	
			SetActiveProfile(rack);
			UpdateProfileInPlayerPreference(rack,profileName);
		}

		if(saveWhenCreated)
			SaveProfile(rack,playerData);

		return playerData;

	}
	
	/// <summary>
	/// Loads the active profile saved data. This needs to be called manually everytime you want
	/// to override your active profile data.
	/// </summary>
	/// <returns>
	/// The active profile.
	/// </returns>
	static public PlayerData LoadActiveProfile() {

		// Reads the rack from prefs, not from the cached activeProfile.
		PROFILE_RACK rack = GetActiveProfile();

		// Always sync to active data; null (this rack is loaded already) keeps the data in memory
		PlayerData playerData = LoadProfile(rack, true);
		if(playerData != null)
			activePlayerData = playerData;

		return playerData;
		
	}
	
	/// <summary>
	/// This is the main method for loading a game. Retrieves the Profile name and the rack
	/// to save the game in.
	/// Load Saved game data if it exists.
	/// Search for prefs relating to current rack and load data SaveData file.
	/// Since we cannot be sure if the user has been deleting/editing/accessing the game files,
	/// runs sanity check.
	/// </summary>
	/// <param name='rack'>
	/// Rack.
	/// </param>
	/// <param name='useAsActive'>
	/// Defines if the save data will replace the active slot
	/// </param>
	static public PlayerData LoadProfile(PROFILE_RACK rack, bool useAsActive) {
	
		// Returns null, not the cached data, when this rack is already active and loaded; callers
		// must handle that.
		if(activeProfile == rack && activePlayerData != null)
			return null;

		// Since there will only be one data per Profile, slot will always be 0.

		// using activeProfile state is not a bad idea, but in terms of injection it might be an issue
		// better to keep the shortest route to the profile data		
		string saveDataFile = rack + KEY_PLAYERDATA_FILENAME_SUFFIX;
		PlayerData playerData = null;
		
		// Check saved xml path exists to execute loading game data sequence
		if(GameStateXML.CheckFile(saveDataFile)) {
		
			object r = GameStateXML.LoadXML(saveDataFile);
			// Coerces a non-PlayerData result through the Boo runtime before the cast.
			playerData = (PlayerData)((!(r is PlayerData)?Boo.Lang.Runtime.RuntimeServices.Coerce(r, typeof(PlayerData)) : r));

			// data is corrupt, generate new and save it
			if(playerData == null) {
				// The replacement profile is named after the file name, not the player.
				playerData = new PlayerData(saveDataFile);
				GameStateXML.CreateXML(saveDataFile, playerData);
			}
			
		} else {      
			
			// A missing file creates and saves a new profile; it becomes active only with useAsActive.
			if(useAsActive)
				playerData = CreateProfile(rack,GetDefaultUserName(), true, true);
			else {
				playerData = new PlayerData(GetDefaultUserName());
				SaveProfile(rack, playerData);
			}
		}
		
		// returns it when all successful
		if(useAsActive) {
			
			// set reference and update rack
			activePlayerData = playerData;
			SetActiveProfile(rack);
		}
			
		return playerData;
	}

	/// <summary>
	/// Saves the active profile to serializeable files. This needs to be called manually everytime you want to save
	/// something to file. This also saves to PlayerPrefs.
	/// </summary>
	static public void SaveActiveProfile() {
		// Does nothing useful before a profile is active, since ProfileNone is saved as a rack
		// name.
		SaveProfile(activeProfile, activePlayerData);
	}
	
	/// <summary>
	/// Saves a given profile to serializeable files. This also saves to PlayerPrefs
	/// </summary>
	/// <param name='rack'>
	/// Rack.
	/// </param>
	/// <param name='playerData'>
	/// Player data.
	/// </param>
	static public void SaveProfile(PROFILE_RACK rack, PlayerData playerData) {
		string nameProfile = "" + rack;
		
		// Prefs are updated only when the XML write reports success, keeping the slot name tied to
		// a real file.
		if(GameStateXML.CreateXML(nameProfile+KEY_PLAYERDATA_FILENAME_SUFFIX, playerData)) {
			
			PlayerPrefs.SetString(nameProfile,playerData.playerName);
			PlayerPrefs.Save();
		}
	} 
	
	/// <summary>
	/// Deletes the active profile from memory and file.
	/// </summary>
	static public void DeleteActiveProfile() {
		DeleteProfile(activeProfile);
	}
	
	/// <summary>
	/// Deletes a specific profile
	/// </summary>
	/// <param name='rack'>
	/// Rack.
	/// </param>
	static public void DeleteProfile(PROFILE_RACK rack) {
		
		if(rack == PROFILE_RACK.ProfileNone)
			return;
		
		string saveDataFile = rack + KEY_PLAYERDATA_FILENAME_SUFFIX;
		
		GameStateXML.DeleteXML(saveDataFile);
		
		PlayerPrefs.DeleteKey(""+rack);
		PlayerPrefs.Save();
		
		// delete references, when the rack deleted is the active one; slot one becomes active
		// afterwards, with no data loaded until a load call.
		if(rack == activeProfile) {
			activeProfile = PROFILE_RACK.ProfileNone;
			activePlayerData = null;
			SetActiveProfile(PROFILE_RACK.Profile1);
		}
		
	}
	
	/// <summary>
	/// Helper method that verifies active rack and calls 'LoadProfile' in case another rack is being sent
	/// to be loaded 
	/// </summary>
	static public PlayerData ChangeProfile(PROFILE_RACK rack) {
	
		// if it already set as the selected Profile don't do anything
		if(rack == activeProfile && activePlayerData != null)
			return null;
		
		/* Check if new rack is empty */
		PlayerData pd = null;
		
		if(IsRackEmpty(rack)){
			
			// create a profile name based on system device name
			string userName = GetDefaultUserName();			
			Debug.Log(("USER "+userName));
			
			pd = CreateProfile(rack, userName, true,true);
			
			// Repeats the prefs write already done by CreateProfile's save, and also flushes it.
			PlayerPrefs.SetString(""+rack, pd.playerName);
			PlayerPrefs.Save();
		} else {
			pd = LoadProfile(rack, true);
		}
		
		return pd;	
	}
}
