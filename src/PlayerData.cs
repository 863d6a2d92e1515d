using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// Serialized to XML per save slot, so field names and array sizes form the on-disk layout;
/// renaming or resizing one changes what older save files load into.
/// </summary>
[System.Serializable]
[ExecuteInEditMode]
public class PlayerData {

	///////////////////////////////////////////////
	//	BASIC PLAYER PROFILE
	///////////////////////////////////////////////			

	// main playe name	
	public string playerName;
	
	// total player score (currency)
	public int playerScore;
	
	// progress on player levels
	public int playerProgress;

	///////////////////////////////////////////////
	//	STATS OF THE LAST TIME PLAYER ENDED A LEVEL
	///////////////////////////////////////////////	

	// Number of Crystal Levels played
	public int nCrystal;

	// Number of Air Levels played
	public int nAir;

	// Number of Darkness Levels played
	public int nDarkness;

	// Number of Earth Levels played
	public int nEarth;

	// Number of Fire Levels played
	public int nFire;

	// Number of Water Levels played
	public int nWater;

	// Number of Nature Levels played
	public int nNature;

	// Number of Plasma Levels played
	public int nPlasma;
	
	// Number of Steam Levels played
	public int nSteam;

	// Number of Mist Levels played
	public int nMist;

	// Number of Obsidian Levels played
	public int nObsidian;

	// Number of Smoke Levels played
	public int nSmoke;

	// Number of Ice Levels played
	public int nIce;

	// Number of Lava Levels played
	public int nLava;

	// Number of Sand Levels played
	public int nSand;

	// Number of Mud Levels played
	public int nMud;

	// Number of Planet Levels played
	public int nPlanet;

	///////////////////////////////////////////////
	//	 TROPHIES
	///////////////////////////////////////////////	

	// stores medals for all the levels
	public TrophyType[] trophiesCrystal = new TrophyType[7];	
	/// <summary>
	/// Each world array holds one medal per level: six here, seven for crystal and three for the
	/// final world, matching the survival arrays below.
	/// </summary>
	public TrophyType[] trophiesAir = new TrophyType[6];	
	public TrophyType[] trophiesDarkness = new TrophyType[6];
	public TrophyType[] trophiesEarth = new TrophyType[6];	
	public TrophyType[] trophiesFire = new TrophyType[6];	
	public TrophyType[] trophiesWater = new TrophyType[6];	
	public TrophyType[] trophiesNature = new TrophyType[6];	
	public TrophyType[] trophiesPlasma = new TrophyType[6];		
	public TrophyType[] trophiesSteam = new TrophyType[6];	
	public TrophyType[] trophiesMist = new TrophyType[6];	
	public TrophyType[] trophiesObsidian = new TrophyType[6];	
	public TrophyType[] trophiesSmoke = new TrophyType[6];	
	public TrophyType[] trophiesIce = new TrophyType[6];	
	public TrophyType[] trophiesLava = new TrophyType[6];	
	public TrophyType[] trophiesSand = new TrophyType[6];	
	public TrophyType[] trophiesMud = new TrophyType[6];	
	public TrophyType[] trophiesFinal = new TrophyType[3];		

	// stores achievements
	public bool[] achievements = new bool[51];

	///////////////////////////////////////////////
	//	RECORDS
	///////////////////////////////////////////////	
		
	// Sound settings
	public int musicVolume = 7;
	/// <summary>
	/// Volumes are plain ints with a default of 7; no range is enforced here, so callers must keep
	/// them within whatever scale the audio code expects.
	/// </summary>
	public int sfxVolume = 7;

	// Graphics settings
	public Resolution scrResolution;
	/// <summary>
	/// The detail level starts at the first level, while defaultQuality below is filled from the
	/// running quality setting only when a profile is created through the profile manager.
	/// </summary>
	public GRAPHICS_DETAIL graphicsDetailLevel = GRAPHICS_DETAIL.DETAIL_LEVEL_1;
	
	// Language Settings
	public SystemLanguage language = SystemLanguage.English;

	// stores when we win survival multiplayer levels
	public bool[] survivalCrystal = new bool[7];
	public bool[] survivalAir = new bool[6];	
	public bool[] survivalDarkness = new bool[6];
	public bool[] survivalEarth = new bool[6];	
	public bool[] survivalFire = new bool[6];	
	public bool[] survivalWater = new bool[6];	
	public bool[] survivalNature = new bool[6];	
	public bool[] survivalPlasma = new bool[6];		
	public bool[] survivalSteam = new bool[6];	
	public bool[] survivalMist = new bool[6];	
	public bool[] survivalObsidian = new bool[6];	
	public bool[] survivalSmoke = new bool[6];	
	public bool[] survivalIce = new bool[6];	
	public bool[] survivalLava = new bool[6];	
	public bool[] survivalSand = new bool[6];	
	public bool[] survivalMud = new bool[6];	
	public bool[] survivalFinal = new bool[3];	

	///////////////////////////////////////////////
	//	DEFAULTS
	///////////////////////////////////////////////	
 
	// Detected system quality upon creating profile
	public int defaultQuality = 1;

	// Initializing list of enabled worlds
	public GolemType[] unlockedWorlds = new GolemType[17];

	/// <summary>
	/// Sized 17 like unlockedWorlds, one flag per world entry.
	/// </summary>
	public bool[] newWorlds = new bool[17];

	/// <summary>
	/// Item counts are plain ints; nothing here stops them going negative.
	/// </summary>
	public int itemExtraTime;
	public int itemDeathTouch;
	public int itemSkipLevel;
	public int itemTelekinesis;
	public int itemLevelPack1;
	public int itemLevelPack2;
	public int itemLevelPack3;
	public int itemLevelPack4;
	public int itemLevelPack5;
	public int itemPremiumPack1;
	public int itemPremiumPack2;
	public int itemPremiumPack3;
	public int itemPremiumPack4;
	public int itemPremiumPack5;
	public int itemFullGame;
	public int itemSkipAdds;
	
	/// <summary>
	/// One-time reward flags; each getter and setter pair below only reads or writes its flag and
	/// grants nothing itself.
	/// </summary>
	public bool creditsExtraCoins;
	public bool facebookExtraCoins;
	public bool twitterExtraCoins;
	public bool tutorialExtraItem;
	public bool tutorialExtraItem2;	
	//////////////////////////////////////////////

	// class constructor
	public PlayerData() {
		// The parameterless constructor is the one XML deserialization uses, so every loaded
		// profile first takes the current screen resolution before saved values overwrite it.
		scrResolution = Screen.currentResolution;
		language = SystemLanguage.English;
	}
	
	/// <summary>
	/// Used when creating a new slot; the name later becomes the slot's label in player prefs on
	/// save.
	/// </summary>
	public PlayerData(string name) {
		playerName = name;
		scrResolution = Screen.currentResolution;
		language = SystemLanguage.English;
	}

	public virtual bool PlayerGetCreditsExtraCoins () {
		return creditsExtraCoins;
	}
	
	public virtual bool PlayerGetFacebookExtraCoins () {
		return facebookExtraCoins;
	}
	
	public virtual bool PlayerGetTwitterExtraCoins () {
		return twitterExtraCoins;
	}
	
	public virtual bool PlayerGetTutorialExtraItem () {
		return tutorialExtraItem;
	}
	
	public virtual bool PlayerGetTutorialExtraItem2 () {
		return tutorialExtraItem2;
	}
	
	public virtual void PlayerSetCreditsExtraCoins (bool b) {
		creditsExtraCoins = b;
	}
	
	public virtual void PlayerSetFacebookExtraCoins (bool b) {
		facebookExtraCoins = b;
	}
	
	public virtual void PlayerSetTwitterExtraCoins (bool b) {
		twitterExtraCoins = b;
	}
	
	public virtual void PlayerSetTutorialExtraItem (bool b) {
		tutorialExtraItem = b;
	}
	
	public virtual void PlayerSetTutorialExtraItem2 (bool b) {
		tutorialExtraItem2 = b;
	}

	///////////////////////////////////////////////////////////
	// MONEY
	///////////////////////////////////////////////////////////	

	/// <summary>
	/// called when a new player has been created and it needs initialization
	/// </summary>
	public virtual void init(){
	
		// update player progress stats
		updatePlayerProgress();	
	}


	/// <summary>
	/// playerScore is only a local copy; AddMoney and SpentMoney below never touch it and go
	/// straight to the offerwall balance.
	/// </summary>
	public virtual int GetPlayerMoney(){
		return playerScore;
	}

	public virtual void SetPlayerMoney(int qty){
		playerScore = qty;
	}
	
	public virtual void AddMoney(int qty){
	
		// Awards currency on the Tapjoy side only, so playerScore stays unchanged until something
		// calls SetPlayerMoney.
		TapjoyAndroid.awardTapPoints(qty);
			
	}
	
	public virtual void SpentMoney(int qty){
		// Spending is likewise sent to Tapjoy without checking or lowering playerScore.
		TapjoyAndroid.spendTapPoints(qty);
	}

	/// <summary>
	/// get player medals for different difficulties
	/// </summary>
	/// <returns>int[] medals[0] = bronze, medals[1] = silver, medals[2] = gold</returns>
	public virtual int[] GetMedals() {

		// Index 0 counts bronze, 1 silver and 2 gold.
		int[] medals = new int[3];
		// Sum of levels played across all worlds.
		int totalLevels = this.getTotalLevelsComplete ();

		medals = this.getMedalsScene (medals, this.trophiesCrystal);
		medals = this.getMedalsScene (medals, this.trophiesAir);
		medals = this.getMedalsScene (medals, this.trophiesDarkness);
		medals = this.getMedalsScene (medals, this.trophiesEarth);
		medals = this.getMedalsScene (medals, this.trophiesFire);
		medals = this.getMedalsScene (medals, this.trophiesWater);
		medals = this.getMedalsScene (medals, this.trophiesNature);
		medals = this.getMedalsScene (medals, this.trophiesPlasma);
		medals = this.getMedalsScene (medals, this.trophiesSteam);
		medals = this.getMedalsScene (medals, this.trophiesMist);
		medals = this.getMedalsScene (medals, this.trophiesObsidian);
		medals = this.getMedalsScene (medals, this.trophiesSmoke);
		medals = this.getMedalsScene (medals, this.trophiesIce);
		medals = this.getMedalsScene (medals, this.trophiesLava);
		medals = this.getMedalsScene (medals, this.trophiesSand);
		medals = this.getMedalsScene (medals, this.trophiesMud);
		medals = this.getMedalsScene (medals, this.trophiesFinal);

		return medals;
	}

	/// <summary>
	/// Calculate's player progress based on levels passed
	/// </summary>
	public virtual int updatePlayerProgress() {

		// Progress is recomputed from the per-world counts each time, so it never holds a value
		// set by hand.
		int totalLevels = getTotalLevelsComplete ();

		playerProgress = totalLevels;
		
		return playerProgress;
	}
	
	/// <summary>
	/// Updates the player's graphics settings.
	/// </summary>
	/// <param name='scrResolution'>
	/// Scr resolution.
	/// </param>
	/// <param name='graphicDetail'>
	/// Detail Level.
	/// </param>
	public virtual void SetGraphicsSettings(Resolution scrResolution, GRAPHICS_DETAIL graphicDetail){
		// Stores the values only; applying them to the screen or quality is left to the caller.
		this.scrResolution = scrResolution;
		this.graphicsDetailLevel = graphicDetail;
	}	
	
	/// <summary>
	/// Updates the player's sound settings.
	/// </summary>
	/// <param name='musicVolume'>
	/// Music volume.
	/// </param>
	/// <param name='sfxVolume'>
	/// Sfx volume.
	/// </param>
	public virtual void SetSoundSettings(int musicVolume, int sfxVolume){
		this.musicVolume = musicVolume;
		this.sfxVolume = sfxVolume;
	}	
	
	/// <summary>
	/// Sets player's language
	/// </summary>
	/// <param name='language'>
	/// Language.
	/// </param>
	public virtual void SetLanguage(SystemLanguage language){
		this.language = language;
	}

	/// <summary>
	/// Gets the total levels complete.
	/// </summary>
	/// <returns>
	/// The total levels complete.
	/// </returns>
	private int getTotalLevelsComplete() {

		// Includes nPlanet, which has no medal array of its own among the trophy arrays.
		return 
				this.nCrystal + 
				this.nAir + 
				this.nDarkness + 
				this.nEarth + 
				this.nFire +
				this.nWater +
				this.nNature + 
				this.nPlasma +
				this.nSteam +
				this.nMist +
				this.nObsidian +
				this.nSmoke +
				this.nIce +
				this.nLava +
				this.nSand +
				this.nMud +
				this.nPlanet;
	}

	/// <summary>
	/// Gets the medals for the level
	/// </summary>
	/// <returns>The medals scene.</returns>
	/// <param name="medals">Medals.</param>
	/// <param name="trophies">Trophies.</param>
	private int[] getMedalsScene(int[] medals, TrophyType[] trophies) {

		for(int i=0; trophies == null || i<trophies.Length; i++) {

			if(trophies != null) {

				TrophyType t = trophies[i];

				if(t == TrophyType.Bronze) medals[0]++;
				else if(t == TrophyType.Silver) medals[1]++;
				else if(t == TrophyType.Gold) medals[2]++;
			} else {
				//switch to none by default
				trophies = new TrophyType[10];
				// The replacement array is local only; the profile field stays null and later
				// passes read nothing from it.
				for(int j = 0; j < trophies.Length; j++) {
					trophies[j] = TrophyType.None;
				}
			}
		}

		return medals;
	}
}
