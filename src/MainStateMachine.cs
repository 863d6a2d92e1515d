/*
 * Holds the player's progress, trophies, no-death flags, achievements and shop items on one game
 * object that survives scene loads, and copies that state to and from the active profile through
 * ProfileManager. Start loads or creates a profile, then checks for other copies; a copy that
 * finds another destroys itself, and only the remaining one sets valid, which GetMainStateMachine
 * filters on. A won level goes through Win: a first clear raises the world's progress through
 * FindNewWorlds, a better trophy replaces the stored one, a run with no golem deaths is recorded,
 * CheckAchievements grants rewards, and Save writes everything back. Purchases and item use change
 * counters and score through AddItem and RemoveItem, each followed by Save, while Tapjoy point
 * callbacks add earned points to the score.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System.Security.Permissions;
using System.Collections.Generic;
using UnityScript.Lang;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Xml.Serialization;

[Serializable]
public class MainStateMachine : MonoBehaviour
{
	public string facebookURL = "https://www.facebook.com/examplestudio";

	public string twitterURL = "https://www.twitter.com/examplestudio";

	/// <summary>
	/// Passed negated as the ads flag to Tapjoy and unchanged to Flurry in Start; AddItem sets it
	/// when the full version is bought.
	/// </summary>
	public bool isPremium;

	public bool isPC;

	public bool isHacked;

	public bool isTablet;

	public bool isTest;

	/// <summary>
	/// Only its comparison with VELSATRO is used here; that result is the last argument to both
	/// Tapjoy's session start and Flurry's initialize.
	/// </summary>
	public APVersion appVersion = APVersion.QUAVETRO_ES;

	public bool showVelsatro = true;

	/// <summary>
	/// When set, Start overwrites the loaded progress counts with full values after Load: 7 for
	/// Crystal, 3 for Planet and 6 for every other world.
	/// </summary>
	public bool isCheated;

	public string playerName;

	/// <summary>
	/// Coin total, raised by achievement rewards, coin bags and Tapjoy points; kept as an int, so
	/// fractional rewards are truncated.
	/// </summary>
	public int playerScore;

	public int playerProgress;

	public bool hasStarted;

	public SystemLanguage language;

	/// <summary>
	/// Cleared-level counts per world. Win treats a won level whose index is at or above the count
	/// as a new clear, and FindNewWorlds then raises the count by exactly one. CheckAchievements
	/// compares these counts with 6, or with 3 for nPlanet.
	/// </summary>
	public int nCrystal;

	public int nAir;

	public int nDarkness;

	public int nEarth;

	public int nFire;

	public int nWater;

	public int nNature;

	public int nPlasma;

	public int nSteam;

	public int nMist;

	public int nObsidian;

	public int nSmoke;

	public int nIce;

	public int nLava;

	public int nSand;

	public int nMud;

	public int nPlanet;

	/// <summary>
	/// Increases by one on every call to Win; not written by Save.
	/// </summary>
	public int testIndex;

	/// <summary>
	/// Best trophy per level, indexed by level index. The sizes match the level counts: 7 for
	/// Crystal, 3 for the final world and 6 for the rest. Win only overwrites a slot with an equal
	/// or higher TrophyType, so the enum order ranks trophies.
	/// </summary>
	public TrophyType[] trophiesCrystal = new TrophyType[7];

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

	/// <summary>
	/// Per-level flags that RegisterSurvival sets when a level is won with no golem deaths. They
	/// have the same sizes as the trophy arrays, and an index outside them throws.
	/// </summary>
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

	public bool runePoker;

	public Texture2D cursorImage;

	/// <summary>
	/// Win and RegisterSurvival choose which world's counter and arrays to use from this value.
	/// </summary>
	public GolemType currentLevelType;

	/// <summary>
	/// Scene name that DelayedLoadLevel passes to WELRETECApplication.LoadLevel.
	/// </summary>
	public string levelName;

	/// <summary>
	/// Starts at -1. Win indexes the trophy and survival arrays with it, so it must hold the won
	/// level's index before Win runs.
	/// </summary>
	public int currentLevelIndex = -1;

	/// <summary>
	/// Set only in Start, by an instance that found no other MainStateMachine. GetMainStateMachine
	/// skips instances without it, so it never returns a copy that Start has scheduled for
	/// destruction.
	/// </summary>
	public bool valid;

	public float carouselOffset;

	/// <summary>
	/// When true, Start skips profile creation, loading and quality setup, so the inspector values
	/// stay in place. The duplicate check and the cheat override still run.
	/// </summary>
	public bool isFake;

	/// <summary>
	/// One flag per Achievement value, indexed by its int cast, so UnlockAchievement grants each
	/// achievement once. Slot 50 also holds the credits-coins flag through
	/// SetFoundCreditsExtraCoins.
	/// </summary>
	public bool[] achievements = new bool[51];

	/// <summary>
	/// Seventeen world slots, saved and loaded with the profile. Each premium pack purchase writes
	/// its world into one fixed slot.
	/// </summary>
	public GolemType[] unlockedWorlds = new GolemType[17];

	/// <summary>
	/// Indexed by the GolemType int value. FindNewWorlds and pack purchases set it to mark newly
	/// opened worlds. Save does not copy it.
	/// </summary>
	public bool[] newWorlds = new bool[17];

	/// <summary>
	/// The consumable counters count owned uses. The pack, full-game and ad-removal fields are set
	/// to 1 on purchase. RemoveItem decrements any of them, and GetItemCount reads them back.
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
	/// Start first fills this with the current QualitySettings level. Load then replaces it with
	/// the profile's value, and Start applies the result.
	/// </summary>
	public int defaultQuality = 1;

	public bool foundCreditsExtraCoins;

	public bool audioOn = true;

	public bool musicOn = true;

	/// <summary>
	/// Looked up in Start if it is not assigned in the inspector. Outside Start, each notification
	/// call checks it first, so a missing system only silences the messages.
	/// </summary>
	public MessageSystem messageSystem;

	public GolemType helpGolemType;

	public string previousLevelName;

	public string targetLevelName;

	public bool isRetryingLevel;

	public string buildVersion = "NO SET";

	private string fileLocation = string.Empty;

	private string fileName = "SaveData.xml";

	private bool testbit;

	[NonSerialized]
	public static string KEY_ACTIVE_PROFILE = "ActiveProfile";

	/// <summary>
	/// Kept only in memory: each new instance starts with true, and neither Save nor Load stores
	/// it.
	/// </summary>
	private bool isFirstRun = true;

	/// <summary>
	/// Lets OnApplicationFocus skip its first call.
	/// </summary>
	private bool isFirstTapjoyRequest = true;

	/// <summary>
	/// Starts the ad session; the ads flag is off for premium builds and the last flag is off only
	/// for the VELSATRO version. The three-second wait just holds the coroutine open after the
	/// call.
	/// </summary>
	public virtual IEnumerator initTapjoy()
	{
		TapjoyPlugin.initSession(!isPremium, isTablet, false, isTest, appVersion != APVersion.VELSATRO);
		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// The first call clears the flag whatever focus is. Each later gain of focus asks Tapjoy for
	/// the point balance, and the answer comes back through getUpdatePointsEvent or
	/// getUpdatePointsFailedEventWithError, which OnEnable subscribes.
	/// </summary>
	public virtual void OnApplicationFocus(bool focus)
	{
		if (focus && !isFirstTapjoyRequest)
		{
			TapjoyPlugin.requestTapPoints();
		}
		if (isFirstTapjoyRequest)
		{
			isFirstTapjoyRequest = false;
		}
	}

	/// <summary>
	/// Each subscription here is paired with a removal in OnDisable. A disabled or destroyed
	/// instance, such as a duplicate removed in Start, therefore stops receiving point and ad
	/// callbacks. Two of the handlers are static and touch no instance fields.
	/// </summary>
	public virtual void OnEnable()
	{
		Debug.Log("On Enable");
		TapjoyAndroidManager.getUpdatePointsEvent += getUpdatePointsEvent;
		TapjoyAndroidManager.getUpdatePointsFailedEvent += getUpdatePointsFailedEventWithError;
		TapjoyAndroidManager.earnedTapPointsEvent += earnedTapPointsEvent;
		TapjoyAndroidManager.getDisplayAdResponseEvent += getDisplayAdResponseEvent;
	}

	public virtual void OnDisable()
	{
		TapjoyAndroidManager.getUpdatePointsEvent -= getUpdatePointsEvent;
		TapjoyAndroidManager.getUpdatePointsFailedEvent -= getUpdatePointsFailedEventWithError;
		TapjoyAndroidManager.earnedTapPointsEvent -= earnedTapPointsEvent;
		TapjoyAndroidManager.getDisplayAdResponseEvent -= getDisplayAdResponseEvent;
	}

	public virtual void Awake()
	{
		Debug.Log("On awake");
		// The object outlives scene changes, which is why Start has to remove any extra
		// MainStateMachine it finds.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void OnApplicationQuit()
	{
		// Releases the ad and closes the analytics session when the application exits.
		TapjoyPlugin.destroyAd();
		FlurryPlugin.finalize();
	}

	/// <summary>
	/// Analytics and ads start before the profile is read, so isPremium and isTablet must come from
	/// the inspector, not from saved data.
	/// </summary>
	public virtual void Start()
	{
		defaultQuality = QualitySettings.GetQualityLevel();
		StartCoroutine(initTapjoy());
		FlurryPlugin.initialize(isPremium, isTablet, isTest, appVersion != APVersion.VELSATRO);
		if (!isFake)
		{
			// With no active profile, a first one named "Player 1" is created. Otherwise the
			// stored active profile is loaded. Load then copies the active profile's data into the
			// fields in either case.
			PROFILE_RACK activeProfile = ProfileManager.GetActiveProfile();
			if (activeProfile == PROFILE_RACK.ProfileNone)
			{
				ProfileManager.CreateProfile(PROFILE_RACK.Profile1, "Player 1", true, true);
			}
			else
			{
				ProfileManager.LoadActiveProfile();
			}
			Load();
		}
		// Object.Destroy only takes effect at the end of the frame. The rest of Start, including
		// the message lookup and the cheat override, still runs on a copy that is being removed.
		if (UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine)).Length > 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			valid = true;
			if (!isFake)
			{
				// Either branch applies defaultQuality, which now holds the profile's saved level
				// if Load found data.
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					QualitySettings.SetQualityLevel(defaultQuality);
				}
				else
				{
					QualitySettings.SetQualityLevel(defaultQuality);
				}
			}
		}
		// LazyInitialization is called only when the system had to be found here, not when it was
		// assigned in the inspector.
		if (!messageSystem)
		{
			messageSystem = (MessageSystem)UnityEngine.Object.FindObjectOfType(typeof(MessageSystem));
			messageSystem.LazyInitialization();
		}
		if (isCheated)
		{
			nCrystal = 7;
			nAir = 6;
			nDarkness = 6;
			nEarth = 6;
			nFire = 6;
			nWater = 6;
			nNature = 6;
			nPlasma = 6;
			nSteam = 6;
			nMist = 6;
			nObsidian = 6;
			nSmoke = 6;
			nIce = 6;
			nLava = 6;
			nSand = 6;
			nMud = 6;
			nPlanet = 3;
		}
	}

	/// <summary>
	/// Called from Win after progress and survival are updated. Every condition is tested again on
	/// each call, and UnlockAchievement drops the ones already granted, so repeated calls grant
	/// nothing twice.
	/// </summary>
	public virtual void CheckAchievements()
	{
		// A world counts as finished at 6 cleared levels (the final world at 3). Crystal has 7, so its achievement
		// comes one level before the world is fully cleared.
		if (nCrystal >= 6)
		{
			UnlockAchievement(Achievement.CrystalConundrum);
		}
		if (nFire >= 6)
		{
			UnlockAchievement(Achievement.FlamingFiasco);
		}
		if (nDarkness >= 6)
		{
			UnlockAchievement(Achievement.Nightwalker);
		}
		if (nWater >= 6)
		{
			UnlockAchievement(Achievement.AquaticAdventure);
		}
		if (nAir >= 6)
		{
			UnlockAchievement(Achievement.Vertigo);
		}
		if (nEarth >= 6)
		{
			UnlockAchievement(Achievement.OneSteppeAtATime);
		}
		if (nPlasma >= 6)
		{
			UnlockAchievement(Achievement.FullyCharged);
		}
		if (nMist >= 6)
		{
			UnlockAchievement(Achievement.Mystery);
		}
		if (nMud >= 6)
		{
			UnlockAchievement(Achievement.SwampThing);
		}
		if (nNature >= 6)
		{
			UnlockAchievement(Achievement.BackToNature);
		}
		if (nSand >= 6)
		{
			UnlockAchievement(Achievement.JustDeserts);
		}
		if (nLava >= 6)
		{
			UnlockAchievement(Achievement.VolcanoEscape);
		}
		if (nIce >= 6)
		{
			UnlockAchievement(Achievement.WinterWonderland);
		}
		if (nObsidian >= 6)
		{
			UnlockAchievement(Achievement.ObsidianHeart);
		}
		if (nSteam >= 6)
		{
			UnlockAchievement(Achievement.SteamBath);
		}
		if (nSmoke >= 6)
		{
			UnlockAchievement(Achievement.SmokedOut);
		}
		if (nPlanet >= 3)
		{
			UnlockAchievement(Achievement.Champion);
		}
		// Each mastery needs all five worlds of its group cleared. One world can count toward two
		// masteries: Lava, for example, is in both the Fire and Earth groups.
		if (nFire >= 6 && nPlasma >= 6 && nSteam >= 6 && nSmoke >= 6 && nLava >= 6)
		{
			UnlockAchievement(Achievement.FireMastery);
		}
		if (nEarth >= 6 && nObsidian >= 6 && nNature >= 6 && nLava >= 6 && nSand >= 6)
		{
			UnlockAchievement(Achievement.EarthMastery);
		}
		if (nAir >= 6 && nSand >= 6 && nSmoke >= 6 && nIce >= 6 && nMist >= 6)
		{
			UnlockAchievement(Achievement.AirMastery);
		}
		if (nDarkness >= 6 && nPlasma >= 6 && nObsidian >= 6 && nMud >= 6 && nMist >= 6)
		{
			UnlockAchievement(Achievement.DarknessMastery);
		}
		if (nWater >= 6 && nMud >= 6 && nIce >= 6 && nSteam >= 6 && nNature >= 6)
		{
			UnlockAchievement(Achievement.WaterMastery);
		}
		// The gold count is cast to int, so any fraction is dropped. The tiers are tested
		// independently: a jump from 5 to 35 gold medals grants Coin10, Coin20 and Coin30 in one
		// call.
		int goldMedalCount = (int)StaticFunctions.GetGoldMedalCount(this);
		if (goldMedalCount >= 10)
		{
			UnlockAchievement(Achievement.Coin10);
		}
		if (goldMedalCount >= 20)
		{
			UnlockAchievement(Achievement.Coin20);
		}
		if (goldMedalCount >= 30)
		{
			UnlockAchievement(Achievement.Coin30);
		}
		if (goldMedalCount >= 40)
		{
			UnlockAchievement(Achievement.Coin40);
		}
		if (goldMedalCount >= 50)
		{
			UnlockAchievement(Achievement.Coin50);
		}
		if (goldMedalCount >= 100)
		{
			UnlockAchievement(Achievement.Coin100);
		}
		// The tiers are every count from 1 to 10, then 25, 50 and 100. Like the gold tiers, they
		// can unlock several achievements in one call.
		int survivalCount = StaticFunctions.GetSurvivalCount(this);
		if (survivalCount >= 1)
		{
			UnlockAchievement(Achievement.Heart1);
		}
		if (survivalCount >= 2)
		{
			UnlockAchievement(Achievement.Heart2);
		}
		if (survivalCount >= 3)
		{
			UnlockAchievement(Achievement.Heart3);
		}
		if (survivalCount >= 4)
		{
			UnlockAchievement(Achievement.Heart4);
		}
		if (survivalCount >= 5)
		{
			UnlockAchievement(Achievement.Heart5);
		}
		if (survivalCount >= 6)
		{
			UnlockAchievement(Achievement.Heart6);
		}
		if (survivalCount >= 7)
		{
			UnlockAchievement(Achievement.Heart7);
		}
		if (survivalCount >= 8)
		{
			UnlockAchievement(Achievement.Heart8);
		}
		if (survivalCount >= 9)
		{
			UnlockAchievement(Achievement.Heart9);
		}
		if (survivalCount >= 10)
		{
			UnlockAchievement(Achievement.Heart10);
		}
		if (survivalCount >= 25)
		{
			UnlockAchievement(Achievement.Heart25);
		}
		if (survivalCount >= 50)
		{
			UnlockAchievement(Achievement.Heart50);
		}
		if (survivalCount >= 100)
		{
			UnlockAchievement(Achievement.Heart100);
		}
	}

	/// <summary>
	/// The flag check makes repeated calls harmless. On the first unlock the steps run in this
	/// order: analytics report, flag set, reward, then on-screen message. Nothing is saved here;
	/// Win's Save after CheckAchievements stores the result.
	/// </summary>
	public virtual void UnlockAchievement(Achievement type)
	{
		if (!achievements[(int)type])
		{
			FlurryPlugin.playerReachsAchievement((int)type);
			achievements[(int)type] = true;
			ApplyRewardForAchievement(type);
			if (messageSystem)
			{
				messageSystem.AddAchievement(type);
			}
		}
	}

	public virtual void ApplyRewardForAchievement(Achievement type)
	{
		// The float reward is added, then the total is truncated: a score of 100 plus a reward of
		// 25.5 gives 125.5, stored as 125.
		playerScore = (int)((float)playerScore + StaticFunctions.GetAchievementReward(type));
	}

	public virtual void Update()
	{
		// Pressing the L key writes the current state to the profile at any time.
		if (Input.GetKeyDown("l"))
		{
			Save();
		}
	}

	/// <summary>
	/// Without active profile data it only logs a warning and stores nothing. Otherwise it copies
	/// the fields into the profile data, and only the final SaveActiveProfile call writes them to
	/// storage. Win, AddItem, RemoveItem and the L key all end up here.
	/// </summary>
	public virtual void Save()
	{
		PlayerData activePlayerData = ProfileManager.GetActivePlayerData();
		if (activePlayerData == null)
		{
			Debug.LogWarning("No Player Data");
			return;
		}
		activePlayerData.playerScore = playerScore;
		activePlayerData.playerProgress = playerProgress;
		activePlayerData.nCrystal = nCrystal;
		activePlayerData.nAir = nAir;
		activePlayerData.nDarkness = nDarkness;
		activePlayerData.nEarth = nEarth;
		activePlayerData.nFire = nFire;
		activePlayerData.nWater = nWater;
		activePlayerData.nNature = nNature;
		activePlayerData.nPlasma = nPlasma;
		activePlayerData.nSteam = nSteam;
		activePlayerData.nMist = nMist;
		activePlayerData.nObsidian = nObsidian;
		activePlayerData.nSmoke = nSmoke;
		activePlayerData.nIce = nIce;
		activePlayerData.nLava = nLava;
		activePlayerData.nSand = nSand;
		activePlayerData.nMud = nMud;
		activePlayerData.trophiesCrystal = trophiesCrystal;
		activePlayerData.trophiesAir = trophiesAir;
		activePlayerData.trophiesDarkness = trophiesDarkness;
		activePlayerData.trophiesEarth = trophiesEarth;
		activePlayerData.trophiesFire = trophiesFire;
		activePlayerData.trophiesWater = trophiesWater;
		activePlayerData.trophiesNature = trophiesNature;
		activePlayerData.trophiesPlasma = trophiesPlasma;
		activePlayerData.trophiesSteam = trophiesSteam;
		activePlayerData.trophiesMist = trophiesMist;
		activePlayerData.trophiesObsidian = trophiesObsidian;
		activePlayerData.trophiesSmoke = trophiesSmoke;
		activePlayerData.trophiesIce = trophiesIce;
		activePlayerData.trophiesLava = trophiesLava;
		activePlayerData.trophiesSand = trophiesSand;
		activePlayerData.trophiesMud = trophiesMud;
		activePlayerData.trophiesFinal = trophiesFinal;
		activePlayerData.survivalCrystal = survivalCrystal;
		activePlayerData.survivalAir = survivalAir;
		activePlayerData.survivalDarkness = survivalDarkness;
		activePlayerData.survivalEarth = survivalEarth;
		activePlayerData.survivalFire = survivalFire;
		activePlayerData.survivalWater = survivalWater;
		activePlayerData.survivalNature = survivalNature;
		activePlayerData.survivalPlasma = survivalPlasma;
		activePlayerData.survivalSteam = survivalSteam;
		activePlayerData.survivalMist = survivalMist;
		activePlayerData.survivalObsidian = survivalObsidian;
		activePlayerData.survivalSmoke = survivalSmoke;
		activePlayerData.survivalIce = survivalIce;
		activePlayerData.survivalLava = survivalLava;
		activePlayerData.survivalSand = survivalSand;
		activePlayerData.survivalMud = survivalMud;
		activePlayerData.survivalFinal = survivalFinal;
		activePlayerData.achievements = achievements;
		activePlayerData.defaultQuality = defaultQuality;
		activePlayerData.unlockedWorlds = unlockedWorlds;
		activePlayerData.itemExtraTime = itemExtraTime;
		activePlayerData.itemDeathTouch = itemDeathTouch;
		activePlayerData.itemSkipLevel = itemSkipLevel;
		activePlayerData.itemTelekinesis = itemTelekinesis;
		activePlayerData.itemLevelPack1 = itemLevelPack1;
		activePlayerData.itemLevelPack2 = itemLevelPack2;
		activePlayerData.itemLevelPack3 = itemLevelPack3;
		activePlayerData.itemLevelPack4 = itemLevelPack4;
		activePlayerData.itemLevelPack5 = itemLevelPack5;
		activePlayerData.itemPremiumPack1 = itemPremiumPack1;
		activePlayerData.itemPremiumPack2 = itemPremiumPack2;
		activePlayerData.itemPremiumPack3 = itemPremiumPack3;
		activePlayerData.itemPremiumPack4 = itemPremiumPack4;
		activePlayerData.itemPremiumPack5 = itemPremiumPack5;
		activePlayerData.itemFullGame = itemFullGame;
		activePlayerData.itemSkipAdds = itemSkipAdds;
		ProfileManager.SaveActiveProfile();
	}

	/// <summary>
	/// Reverses Save, and also reads playerName and language, which Save does not write. If no
	/// profile data exists, every field keeps its inspector value. The arrays are replaced by the
	/// saved ones, and Win's trophy writes check Length, so a shorter saved array skips the write
	/// instead of throwing.
	/// </summary>
	public virtual void Load()
	{
		PlayerData activePlayerData = ProfileManager.GetActivePlayerData();
		if (activePlayerData == null)
		{
			Debug.LogWarning("No Player Data");
			return;
		}
		playerName = activePlayerData.playerName;
		playerScore = activePlayerData.playerScore;
		playerProgress = activePlayerData.playerProgress;
		language = activePlayerData.language;
		nCrystal = activePlayerData.nCrystal;
		nAir = activePlayerData.nAir;
		nDarkness = activePlayerData.nDarkness;
		nEarth = activePlayerData.nEarth;
		nFire = activePlayerData.nFire;
		nWater = activePlayerData.nWater;
		nNature = activePlayerData.nNature;
		nPlasma = activePlayerData.nPlasma;
		nSteam = activePlayerData.nSteam;
		nMist = activePlayerData.nMist;
		nObsidian = activePlayerData.nObsidian;
		nSmoke = activePlayerData.nSmoke;
		nIce = activePlayerData.nIce;
		nLava = activePlayerData.nLava;
		nSand = activePlayerData.nSand;
		nMud = activePlayerData.nMud;
		trophiesCrystal = activePlayerData.trophiesCrystal;
		trophiesAir = activePlayerData.trophiesAir;
		trophiesDarkness = activePlayerData.trophiesDarkness;
		trophiesEarth = activePlayerData.trophiesEarth;
		trophiesFire = activePlayerData.trophiesFire;
		trophiesWater = activePlayerData.trophiesWater;
		trophiesNature = activePlayerData.trophiesNature;
		trophiesPlasma = activePlayerData.trophiesPlasma;
		trophiesSteam = activePlayerData.trophiesSteam;
		trophiesMist = activePlayerData.trophiesMist;
		trophiesObsidian = activePlayerData.trophiesObsidian;
		trophiesSmoke = activePlayerData.trophiesSmoke;
		trophiesIce = activePlayerData.trophiesIce;
		trophiesLava = activePlayerData.trophiesLava;
		trophiesSand = activePlayerData.trophiesSand;
		trophiesMud = activePlayerData.trophiesMud;
		trophiesFinal = activePlayerData.trophiesFinal;
		survivalCrystal = activePlayerData.survivalCrystal;
		survivalAir = activePlayerData.survivalAir;
		survivalDarkness = activePlayerData.survivalDarkness;
		survivalEarth = activePlayerData.survivalEarth;
		survivalFire = activePlayerData.survivalFire;
		survivalWater = activePlayerData.survivalWater;
		survivalNature = activePlayerData.survivalNature;
		survivalPlasma = activePlayerData.survivalPlasma;
		survivalSteam = activePlayerData.survivalSteam;
		survivalMist = activePlayerData.survivalMist;
		survivalObsidian = activePlayerData.survivalObsidian;
		survivalSmoke = activePlayerData.survivalSmoke;
		survivalIce = activePlayerData.survivalIce;
		survivalLava = activePlayerData.survivalLava;
		survivalSand = activePlayerData.survivalSand;
		survivalMud = activePlayerData.survivalMud;
		survivalFinal = activePlayerData.survivalFinal;
		achievements = activePlayerData.achievements;
		defaultQuality = activePlayerData.defaultQuality;
		unlockedWorlds = activePlayerData.unlockedWorlds;
		itemExtraTime = activePlayerData.itemExtraTime;
		itemDeathTouch = activePlayerData.itemDeathTouch;
		itemSkipLevel = activePlayerData.itemSkipLevel;
		itemTelekinesis = activePlayerData.itemTelekinesis;
		itemLevelPack1 = activePlayerData.itemLevelPack1;
		itemLevelPack2 = activePlayerData.itemLevelPack2;
		itemLevelPack3 = activePlayerData.itemLevelPack3;
		itemLevelPack4 = activePlayerData.itemLevelPack4;
		itemLevelPack5 = activePlayerData.itemLevelPack5;
		itemPremiumPack1 = activePlayerData.itemPremiumPack1;
		itemPremiumPack2 = activePlayerData.itemPremiumPack2;
		itemPremiumPack3 = activePlayerData.itemPremiumPack3;
		itemPremiumPack4 = activePlayerData.itemPremiumPack4;
		itemPremiumPack5 = activePlayerData.itemPremiumPack5;
		itemFullGame = activePlayerData.itemFullGame;
		itemSkipAdds = activePlayerData.itemSkipAdds;
	}

	public virtual void DelayedLoadLevel()
	{
		WELRETECApplication.LoadLevel(levelName);
	}

	/// <summary>
	/// The trophy, survival, achievement and save steps all depend on currentLevelType and
	/// currentLevelIndex, so the caller must set both to the won level first. A type without a
	/// branch here updates nothing but still runs the survival step, the achievement check and
	/// Save.
	/// </summary>
	public virtual void Win(TrophyType trophy, int golemDeathCount)
	{
		testIndex++;
		if (currentLevelType == GolemType.Crystal)
		{
			// An index at or above the count means the level was not cleared before. With nCrystal
			// at 3, winning index 3 raises it to 4, while replaying index 1 leaves it at 3.
			// Winning index 5 with the count at 3 also adds only one.
			if (currentLevelIndex >= nCrystal)
			{
				FindNewWorlds(currentLevelType);
			}
			// The Length check skips levels beyond the array. With >=, an equal trophy just
			// rewrites the same value, and a lower TrophyType leaves the stored best in place.
			if (trophiesCrystal.Length > currentLevelIndex && trophy >= trophiesCrystal[currentLevelIndex])
			{
				trophiesCrystal[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Air)
		{
			if (currentLevelIndex >= nAir)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesAir.Length > currentLevelIndex && trophy >= trophiesAir[currentLevelIndex])
			{
				trophiesAir[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Darkness)
		{
			if (currentLevelIndex >= nDarkness)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesDarkness.Length > currentLevelIndex && trophy >= trophiesDarkness[currentLevelIndex])
			{
				trophiesDarkness[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Earth)
		{
			if (currentLevelIndex >= nEarth)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesEarth.Length > currentLevelIndex && trophy >= trophiesEarth[currentLevelIndex])
			{
				trophiesEarth[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Fire)
		{
			if (currentLevelIndex >= nFire)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesFire.Length > currentLevelIndex && trophy >= trophiesFire[currentLevelIndex])
			{
				trophiesFire[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Water)
		{
			if (currentLevelIndex >= nWater)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesWater.Length > currentLevelIndex && trophy >= trophiesWater[currentLevelIndex])
			{
				trophiesWater[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Nature)
		{
			if (currentLevelIndex >= nNature)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesNature.Length > currentLevelIndex && trophy >= trophiesNature[currentLevelIndex])
			{
				trophiesNature[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Plasma)
		{
			if (currentLevelIndex >= nPlasma)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesPlasma.Length > currentLevelIndex && trophy >= trophiesPlasma[currentLevelIndex])
			{
				trophiesPlasma[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Steam)
		{
			if (currentLevelIndex >= nSteam)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesSteam.Length > currentLevelIndex && trophy >= trophiesSteam[currentLevelIndex])
			{
				trophiesSteam[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Mist)
		{
			if (currentLevelIndex >= nMist)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesMist.Length > currentLevelIndex && trophy >= trophiesMist[currentLevelIndex])
			{
				trophiesMist[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Obsidian)
		{
			if (currentLevelIndex >= nObsidian)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesObsidian.Length > currentLevelIndex && trophy >= trophiesObsidian[currentLevelIndex])
			{
				trophiesObsidian[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Smoke)
		{
			if (currentLevelIndex >= nSmoke)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesSmoke.Length > currentLevelIndex && trophy >= trophiesSmoke[currentLevelIndex])
			{
				trophiesSmoke[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Ice)
		{
			if (currentLevelIndex >= nIce)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesIce.Length > currentLevelIndex && trophy >= trophiesIce[currentLevelIndex])
			{
				trophiesIce[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Lava)
		{
			if (currentLevelIndex >= nLava)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesLava.Length > currentLevelIndex && trophy >= trophiesLava[currentLevelIndex])
			{
				trophiesLava[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Sand)
		{
			if (currentLevelIndex >= nSand)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesSand.Length > currentLevelIndex && trophy >= trophiesSand[currentLevelIndex])
			{
				trophiesSand[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Mud)
		{
			if (currentLevelIndex >= nMud)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesMud.Length > currentLevelIndex && trophy >= trophiesMud[currentLevelIndex])
			{
				trophiesMud[currentLevelIndex] = trophy;
			}
		}
		else if (currentLevelType == GolemType.Planet)
		{
			if (currentLevelIndex >= nPlanet)
			{
				FindNewWorlds(currentLevelType);
			}
			if (trophiesFinal.Length > currentLevelIndex && trophy >= trophiesFinal[currentLevelIndex])
			{
				trophiesFinal[currentLevelIndex] = trophy;
			}
		}
		// Zero or negative deaths count as a no-death run.
		if (golemDeathCount <= 0)
		{
			RegisterSurvival(currentLevelType, currentLevelIndex);
		}
		// Progress and survival are updated first so that CheckAchievements counts them. Save
		// follows so that the new unlocks and rewards are stored too.
		CheckAchievements();
		Save();
		// Reports the trophy as its int value to analytics; the ad is then released.
		FlurryPlugin.playerCompletesLevel((int)trophy, 120f);
		TapjoyPlugin.destroyAd();
	}

	/// <summary>
	/// The index must lie within the chosen world's survival array (7 for Crystal, 3 for Planet, 6
	/// otherwise), or the write throws. Unmatched types do nothing, and marking an already true
	/// flag changes nothing.
	/// </summary>
	public virtual void RegisterSurvival(GolemType type, int index)
	{
		if (type == GolemType.Crystal)
		{
			survivalCrystal[index] = true;
		}
		else if (type == GolemType.Air)
		{
			survivalAir[index] = true;
		}
		else if (type == GolemType.Darkness)
		{
			survivalDarkness[index] = true;
		}
		else if (type == GolemType.Earth)
		{
			survivalEarth[index] = true;
		}
		else if (type == GolemType.Fire)
		{
			survivalFire[index] = true;
		}
		else if (type == GolemType.Water)
		{
			survivalWater[index] = true;
		}
		else if (type == GolemType.Nature)
		{
			survivalNature[index] = true;
		}
		else if (type == GolemType.Plasma)
		{
			survivalPlasma[index] = true;
		}
		else if (type == GolemType.Steam)
		{
			survivalSteam[index] = true;
		}
		else if (type == GolemType.Mist)
		{
			survivalMist[index] = true;
		}
		else if (type == GolemType.Obsidian)
		{
			survivalObsidian[index] = true;
		}
		else if (type == GolemType.Smoke)
		{
			survivalSmoke[index] = true;
		}
		else if (type == GolemType.Ice)
		{
			survivalIce[index] = true;
		}
		else if (type == GolemType.Lava)
		{
			survivalLava[index] = true;
		}
		else if (type == GolemType.Sand)
		{
			survivalSand[index] = true;
		}
		else if (type == GolemType.Mud)
		{
			survivalMud[index] = true;
		}
		else if (type == GolemType.Planet)
		{
			survivalFinal[index] = true;
		}
	}

	/// <summary>
	/// Adds val, which may be negative, to the matching world's count with no clamping.
	/// FindNewWorlds relies on this to undo its trial increment. Unmatched types are ignored.
	/// </summary>
	public virtual void IncrementProgress(GolemType type, int val)
	{
		if (type == GolemType.Crystal)
		{
			nCrystal += val;
		}
		else if (type == GolemType.Air)
		{
			nAir += val;
		}
		else if (type == GolemType.Darkness)
		{
			nDarkness += val;
		}
		else if (type == GolemType.Earth)
		{
			nEarth += val;
		}
		else if (type == GolemType.Fire)
		{
			nFire += val;
		}
		else if (type == GolemType.Water)
		{
			nWater += val;
		}
		else if (type == GolemType.Nature)
		{
			nNature += val;
		}
		else if (type == GolemType.Plasma)
		{
			nPlasma += val;
		}
		else if (type == GolemType.Steam)
		{
			nSteam += val;
		}
		else if (type == GolemType.Mist)
		{
			nMist += val;
		}
		else if (type == GolemType.Obsidian)
		{
			nObsidian += val;
		}
		else if (type == GolemType.Smoke)
		{
			nSmoke += val;
		}
		else if (type == GolemType.Ice)
		{
			nIce += val;
		}
		else if (type == GolemType.Lava)
		{
			nLava += val;
		}
		else if (type == GolemType.Sand)
		{
			nSand += val;
		}
		else if (type == GolemType.Mud)
		{
			nMud += val;
		}
		else if (type == GolemType.Planet)
		{
			nPlanet += val;
		}
	}

	/// <summary>
	/// Finds which worlds the next clear of type would open, then keeps that clear by raising the
	/// count by one.
	/// </summary>
	public virtual void FindNewWorlds(GolemType type)
	{
		// Relies on GolemType values 0 to 16 naming the worlds, and on IsLevelLocked reading the
		// progress counts from this object.
		for (int i = 0; i < 17; i++)
		{
			GolemType world = (GolemType)i;
			bool wasLocked = StaticFunctions.IsLevelLocked(world, 0, this);
			// The count is raised only for the second lock check, then restored, so each world is
			// compared before and after the clear. For example, if a world opened once nFire
			// reached 4 and nFire is 3, it reads locked and then open, and is marked new and
			// announced. Worlds that were already open, or that stay closed, are left alone.
			IncrementProgress(type, 1);
			bool lockedAfterWin = StaticFunctions.IsLevelLocked(world, 0, this);
			IncrementProgress(type, -1);
			if (wasLocked && !lockedAfterWin)
			{
				newWorlds[i] = true;
				if (messageSystem)
				{
					messageSystem.AddZone(world);
				}
			}
		}
		// Keeps the clear. This single increment is the only lasting change to the count.
		IncrementProgress(type, 1);
	}

	public virtual void AddItem(ShopItem item)
	{
		int num;
		// Stays empty unless a level or premium pack is bought, so only those purchases mark
		// worlds new.
		GolemType[] array = new GolemType[0];
		ShopItem shopItem = item;
		if (shopItem == ShopItem.ExtraTime)
		{
			itemExtraTime++;
		}
		else if (shopItem == ShopItem.DeathTouch)
		{
			itemDeathTouch++;
		}
		else if (shopItem == ShopItem.Telekinesis)
		{
			itemTelekinesis++;
		}
		else if (shopItem == ShopItem.SkipLevel)
		{
			itemSkipLevel++;
		}
		else if (shopItem == ShopItem.RemoveAdds)
		{
			// Sets the flag to 1 instead of counting, so buying it again leaves it at 1.
			itemSkipAdds = 1;
			TapjoyPlugin.PlayerBuyAdsFree();
		}
		else if (shopItem == ShopItem.FullVersion)
		{
			// Sets every pack flag and isPremium, but marks no world new and announces none.
			itemFullGame = 1;
			itemSkipAdds = 1;
			itemLevelPack1 = 1;
			itemLevelPack2 = 1;
			itemLevelPack3 = 1;
			itemLevelPack4 = 1;
			itemLevelPack5 = 1;
			isPremium = true;
		}
		else if (shopItem == ShopItem.LevelPack1)
		{
			itemLevelPack1 = 1;
			// The worlds listed for each pack are marked new after the branch chain, by their
			// GolemType value.
			array = new GolemType[3]
			{
				GolemType.Crystal,
				GolemType.Darkness,
				GolemType.Planet
			};
		}
		else if (shopItem == ShopItem.LevelPack2)
		{
			itemLevelPack2 = 1;
			array = new GolemType[4]
			{
				GolemType.Sand,
				GolemType.Nature,
				GolemType.Lava,
				GolemType.Ice
			};
		}
		else if (shopItem == ShopItem.LevelPack3)
		{
			itemLevelPack3 = 1;
			array = new GolemType[2]
			{
				GolemType.Plasma,
				GolemType.Steam
			};
		}
		else if (shopItem == ShopItem.LevelPack5)
		{
			itemLevelPack5 = 1;
			array = new GolemType[2]
			{
				GolemType.Obsidian,
				GolemType.Mist
			};
		}
		else if (shopItem == ShopItem.LevelPack4)
		{
			itemLevelPack4 = 1;
			array = new GolemType[2]
			{
				GolemType.Mud,
				GolemType.Smoke
			};
		}
		else if (shopItem == ShopItem.Bag500)
		{
			playerScore += 500;
		}
		else if (shopItem == ShopItem.Bag1000)
		{
			playerScore += 1000;
		}
		else if (shopItem == ShopItem.Bag1250)
		{
			playerScore += 1250;
		}
		else if (shopItem == ShopItem.Bag2500)
		{
			playerScore += 2500;
		}
		else if (shopItem == ShopItem.Bag5000)
		{
			playerScore += 5000;
		}
		else if (shopItem == ShopItem.PremiumPack1)
		{
			itemPremiumPack1 = 1;
			num = 7;
			array = new GolemType[1]
			{
				GolemType.Plasma
			};
			// Besides marking the world new, each premium pack writes that world into its own
			// fixed slot of unlockedWorlds, given by num.
			unlockedWorlds[num] = GolemType.Plasma;
		}
		else if (shopItem == ShopItem.PremiumPack2)
		{
			itemPremiumPack2 = 1;
			array = new GolemType[1]
			{
				GolemType.Steam
			};
			num = 8;
			unlockedWorlds[num] = GolemType.Steam;
		}
		else if (shopItem == ShopItem.PremiumPack3)
		{
			itemPremiumPack3 = 1;
			array = new GolemType[1]
			{
				GolemType.Smoke
			};
			num = 11;
			unlockedWorlds[num] = GolemType.Smoke;
		}
		else if (shopItem == ShopItem.PremiumPack4)
		{
			itemPremiumPack4 = 1;
			array = new GolemType[1]
			{
				GolemType.Mist
			};
			num = 9;
			unlockedWorlds[num] = GolemType.Mist;
		}
		else if (shopItem == ShopItem.PremiumPack5)
		{
			itemPremiumPack5 = 1;
			array = new GolemType[1]
			{
				GolemType.Obsidian
			};
			num = 10;
			unlockedWorlds[num] = GolemType.Obsidian;
		}
		if (array.Length > 0)
		{
			GolemType[] array2 = array;
			foreach (GolemType golemType in array2)
			{
				int num2 = (int)golemType;
				newWorlds[num2] = true;
			}
		}
		// Every item, coin bags included, is announced by name before the state is saved.
		if ((bool)messageSystem)
		{
			messageSystem.AddString(StaticFunctions.GetItemName(item));
		}
		Save();
	}

	/// <summary>
	/// Reports the use, then subtracts one and saves. Coin bags and other unlisted items are only reported.
	/// </summary>
	public virtual void RemoveItem(ShopItem item)
	{
		FlurryPlugin.playerUseItem((int)item);
		ShopItem shopItem = item;
		if (shopItem == ShopItem.ExtraTime)
		{
			itemExtraTime--;
		}
		else if (shopItem == ShopItem.DeathTouch)
		{
			itemDeathTouch--;
		}
		else if (shopItem == ShopItem.Telekinesis)
		{
			itemTelekinesis--;
		}
		else if (shopItem == ShopItem.SkipLevel)
		{
			itemSkipLevel--;
		}
		else if (shopItem == ShopItem.RemoveAdds)
		{
			itemSkipAdds--;
		}
		else if (shopItem == ShopItem.FullVersion)
		{
			itemFullGame--;
		}
		else if (shopItem == ShopItem.LevelPack1)
		{
			itemLevelPack1--;
		}
		else if (shopItem == ShopItem.LevelPack2)
		{
			itemLevelPack2--;
		}
		else if (shopItem == ShopItem.LevelPack3)
		{
			itemLevelPack3--;
		}
		else if (shopItem == ShopItem.LevelPack4)
		{
			itemLevelPack4--;
		}
		else if (shopItem == ShopItem.LevelPack5)
		{
			itemLevelPack5--;
		}
		else if (shopItem == ShopItem.PremiumPack1)
		{
			itemPremiumPack1--;
		}
		else if (shopItem == ShopItem.PremiumPack2)
		{
			itemPremiumPack2--;
		}
		else if (shopItem == ShopItem.PremiumPack3)
		{
			itemPremiumPack3--;
		}
		else if (shopItem == ShopItem.PremiumPack4)
		{
			itemPremiumPack4--;
		}
		else if (shopItem == ShopItem.PremiumPack5)
		{
			itemPremiumPack5--;
		}
		// Save runs for every item, including those without a counter.
		Save();
	}

	public virtual int GetItemCount(ShopItem item)
	{
		// Items with no counter, such as the coin bags, return -1. Callers can therefore tell an
		// item that is not counted from one with none owned.
		int result = -1;
		ShopItem shopItem = item;
		if (shopItem == ShopItem.ExtraTime)
		{
			result = itemExtraTime;
		}
		else if (shopItem == ShopItem.DeathTouch)
		{
			result = itemDeathTouch;
		}
		else if (shopItem == ShopItem.Telekinesis)
		{
			result = itemTelekinesis;
		}
		else if (shopItem == ShopItem.SkipLevel)
		{
			result = itemSkipLevel;
		}
		else if (shopItem == ShopItem.RemoveAdds)
		{
			result = itemSkipAdds;
		}
		else if (shopItem == ShopItem.FullVersion)
		{
			result = itemFullGame;
		}
		else if (shopItem == ShopItem.LevelPack1)
		{
			result = itemLevelPack1;
		}
		else if (shopItem == ShopItem.LevelPack2)
		{
			result = itemLevelPack2;
		}
		else if (shopItem == ShopItem.LevelPack3)
		{
			result = itemLevelPack3;
		}
		else if (shopItem == ShopItem.LevelPack4)
		{
			result = itemLevelPack4;
		}
		else if (shopItem == ShopItem.LevelPack5)
		{
			result = itemLevelPack5;
		}
		else if (shopItem == ShopItem.PremiumPack1)
		{
			result = itemPremiumPack1;
		}
		else if (shopItem == ShopItem.PremiumPack2)
		{
			result = itemPremiumPack2;
		}
		else if (shopItem == ShopItem.PremiumPack3)
		{
			result = itemPremiumPack3;
		}
		else if (shopItem == ShopItem.PremiumPack4)
		{
			result = itemPremiumPack4;
		}
		else if (shopItem == ShopItem.PremiumPack5)
		{
			result = itemPremiumPack5;
		}
		return result;
	}

	public virtual void featuredAppDidLoadEvent(Hashtable ht)
	{
		// Logs the app name when a table is supplied, and a bare message otherwise.
		if (ht != null)
		{
			Debug.Log("featuredAppDidLoadEvent.  app name: " + ht["name"].ToString());
		}
		else
		{
			Debug.Log("featuredAppDidLoadEvent");
		}
	}

	public virtual void featuredAppFailedToLoadEvent()
	{
		// Logs the failure and sends it to Flurry as an error with this class's name.
		Debug.Log("featuredAppFailedToLoadEvent");
		FlurryPlugin.onError("featuredAppFailedToLoadEvent", "Error loading featured app", "MainStateMachine");
	}

	/// <summary>
	/// Static, so it needs no instance. It forwards Tapjoy's error text to Flurry.
	/// </summary>
	public static void getUpdatePointsFailedEventWithError(string error)
	{
		Debug.Log("getUpdatePointsFailedEvent: " + error);
		FlurryPlugin.onError("getUpdatePointsFailedEvent", error, "MainStateMachine");
	}

	/// <summary>
	/// A balance of zero does nothing. Otherwise the points are added to the score, only the
	/// profile's score is updated, and the profile is saved at once, without a full Save.
	/// ConsolidateTapjoyCoins then receives the same amount. For example, a score of 300 and 50
	/// points give 350, which is stored immediately.
	/// </summary>
	public virtual void getUpdatePointsEvent(int points)
	{
		Debug.Log("getUpdatePointsEvent: " + points);
		if (points != 0)
		{
			PlayerData activePlayerData = ProfileManager.GetActivePlayerData();
			playerScore += points;
			activePlayerData.playerScore = playerScore;
			ProfileManager.SaveActiveProfile();
			TapjoyPlugin.ConsolidateTapjoyCoins(points);
		}
	}

	public static void getDisplayAdResponseEvent()
	{
		// Static; shows a display ad at the plugin's current placement.
		TapjoyAndroid.showDisplayAd(TapjoyPlugin.placement);
	}

	public virtual void earnedTapPointsEvent(string param)
	{
		Debug.Log("earnedTapPointsEvent: " + param);
	}

	public virtual void SetFoundCreditsExtraCoins(bool foundCreditsExtraCoins)
	{
		// Stored in slot 50 of achievements, so the flag is saved and loaded with that array. The
		// foundCreditsExtraCoins field is not written here.
		achievements[50] = foundCreditsExtraCoins;
	}

	public virtual bool IsFoundCreditsExtraCoins()
	{
		return achievements[50];
	}

	/// <summary>
	/// Searches the loaded scenes on each call and returns the last instance in the array with
	/// valid set. It returns null if no instance has yet passed the duplicate check in Start.
	/// </summary>
	public static MainStateMachine GetMainStateMachine()
	{
		MainStateMachine result = null;
		MainStateMachine[] array = (MainStateMachine[])UnityEngine.Object.FindObjectsOfType(typeof(MainStateMachine));
		foreach (MainStateMachine mainStateMachine in array)
		{
			if (mainStateMachine.valid)
			{
				result = mainStateMachine;
			}
		}
		return result;
	}

	public virtual bool GetFirstRun()
	{
		return isFirstRun;
	}

	public virtual void SetFirstRun(bool isFirst)
	{
		isFirstRun = isFirst;
	}

	public virtual string GetFacebookURL()
	{
		return facebookURL;
	}

	public virtual string GetTwitterURL()
	{
		return twitterURL;
	}

	public virtual bool IsShownVelsatro()
	{
		return showVelsatro;
	}

	public virtual void Main()
	{
	}
}
