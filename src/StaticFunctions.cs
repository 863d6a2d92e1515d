/*
 * Static lookup and rule helpers for a game whose worlds are identified by GolemType. Most of them
 * read progress counters, trophy arrays, survival flags and purchase counts from a
 * MainStateMachine passed in, and return lock states, medal and stamp results, scene names, shop
 * prices or localized text fetched through TextManager. Nothing is kept between calls: each result
 * is computed from the arguments, and the mouse tests also read Input and Screen. Several methods
 * build on each other. GetTrophies feeds GetTrophyCounts, which in turn feeds the trophy total,
 * stamp, medal, gold-count and shop-interest queries, and IsLevelLocked calls GetTotalLevelCount
 * for the final world. The per-world tables repeated across methods (level counts, scene names,
 * shop packs, element pairs) have to be kept in step by hand whenever a world or level changes.
 */
using UnityEngine;

/// <summary>
/// Every member of this class is static, so callers reach it through the class name and never
/// through a component instance. The MonoBehaviour base and the Serializable attribute play no part
/// in any of the methods below.
/// </summary>
[System.Serializable]
public class StaticFunctions : MonoBehaviour {

	//Returns the max level for a given GolemType.
	public static int LastLevel(GolemType type, MainStateMachine main)
	{
		// Stays 0 when main is missing or the type has no case below, so callers cannot tell "no
		// progress" apart from "no data". IsLevelLocked reads these same counters and treats level
		// indices up to this value as open. For example, nFire = 3 makes this return 3 for
		// GolemType.Fire.
		int val = 0;
		if (main)
		{
			switch (type)
			{
			case GolemType.Crystal:
				val=main.nCrystal;
				break;
			case GolemType.Earth:
				val=main.nEarth;
				break;
			case GolemType.Water:
				val=main.nWater;
				break;
			case GolemType.Air:
				val=main.nAir;
				break;
			case GolemType.Fire:
				val=main.nFire;
				break;
			case GolemType.Darkness:
				val=main.nDarkness;
				break;
			case GolemType.Nature:
				val=main.nNature;
				break;
			case GolemType.Mud:
				val=main.nMud;
				break;
			case GolemType.Lava:
				val=main.nLava;
				break;
			case GolemType.Ice:
				val=main.nIce;
				break;
			case GolemType.Plasma:
				val=main.nPlasma;
				break;
			case GolemType.Mist:
				val=main.nMist;
				break;
			case GolemType.Obsidian:
				val=main.nObsidian;
				break;
			case GolemType.Smoke:
				val=main.nSmoke;
				break;
			case GolemType.Steam:
				val=main.nSteam;
				break;
			case GolemType.Sand:
				val=main.nSand;
				break;
			// Planet reads nPlanet here, although GetTotalLevelCount leaves that counter out of
			// its sum.
			case GolemType.Planet:
				val=main.nPlanet;
				break;
			}
		}
		return val;
	}

	//Counts how many medals the player has.
	public static int GetMedalCount (MainStateMachine main)
	{
		// Counts every entry that is not None across seventeen trophy arrays, whatever tier it
		// holds, so [Gold, None, Bronze] in one array adds 2. The result can differ from the sum
		// of GetTrophyCounts, which only tallies the Gold, Silver and Bronze values.
		int count = 0;
		foreach (TrophyType trophy in main.trophiesCrystal) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesAir) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesDarkness) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesEarth) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesFire) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesWater) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesNature) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesPlasma) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesSteam) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesMist) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesObsidian) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesSmoke) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesIce) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesLava) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesSand) {
			if(trophy!=TrophyType.None) count++;
		}
		foreach (TrophyType trophy in main.trophiesMud) {
			if(trophy!=TrophyType.None) count++;
		}
		// trophiesFinal is the array that GetTrophies returns for GolemType.Planet, so the final
		// world's medals are included in the count.
		foreach (TrophyType trophy in main.trophiesFinal) {
			if(trophy!=TrophyType.None) count++;
		}
		return count;
	}

	//Returns the corresponding level selection scene for a gometype.
	public static string GetLevelSelectionScene(GolemType type)
	{
		// Returns a scene name for the world's level-select screen. Planet maps to the "_Final"
		// scene rather than one named after its type, and any type without a case returns null, so
		// a caller that loads the scene must check for null first.
		string str = null;
		switch (type) {
		case GolemType.Crystal:
			str="LevelSelection_Crystal";
			break;
		case GolemType.Air:
			str="LevelSelection_Air";
			break;
		case GolemType.Darkness:
			str="LevelSelection_Darkness";
			break;
		case GolemType.Earth:
			str="LevelSelection_Earth";
			break;
		case GolemType.Fire:
			str="LevelSelection_Fire";
			break;
		case GolemType.Water:
			str="LevelSelection_Water";
			break;
		case GolemType.Nature:
			str="LevelSelection_Nature";
			break;
		case GolemType.Plasma:
			str="LevelSelection_Plasma";
			break;
		case GolemType.Steam:
			str="LevelSelection_Steam";
			break;
		case GolemType.Mist:
			str="LevelSelection_Mist";
			break;
		case GolemType.Obsidian:
			str="LevelSelection_Obsidian";
			break;
		case GolemType.Smoke:
			str="LevelSelection_Smoke";
			break;
		case GolemType.Ice:
			str="LevelSelection_Ice";
			break;
		case GolemType.Lava:
			str="LevelSelection_Lava";
			break;
		case GolemType.Sand:
			str="LevelSelection_Sand";
			break;
		case GolemType.Mud:
			str="LevelSelection_Mud";
			break;
		case GolemType.Planet:
			str="LevelSelection_Final";
			break;
		}
		return str;
	}

	//Returns a boolen of whether the level one is trying to access is lock or not.
	public static bool IsLevelLocked (GolemType type, int i, MainStateMachine main)
	{
		int max = 0;
		// The method starts from locked, and only a matching case whose prerequisite holds and
		// whose index is in range clears the flag. Any type without a case therefore reports
		// locked.
		bool val = true;
		// A missing state object means no progress can be read, so every level is treated as
		// locked.
		if (!main) return true; 
		// Premium players unlock worlds through progress in Crystal and the base worlds.
		// Non-premium players use the other branch, where several worlds have no prerequisite at
		// all and are gated by purchases through IsLevelCoinLocked instead.
		if (main.isPremium) {
			switch (type) {
			case GolemType.Crystal:
				max = main.nCrystal;
				// A level index is open when it is at most the world's completion counter. For
				// example, nCrystal = 2 opens indices 0, 1 and 2 and locks 3. The i == 0 test only
				// changes the result when the counter is negative, in which case the first level
				// stays open anyway.
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Earth:
				max = main.nEarth;
				// The base worlds open in stages by Crystal progress: Earth at 3 completed Crystal
				// levels, Water at 4, Air at 5, and both Fire and Darkness at 6. Below the
				// threshold even index 0 stays locked.
				if (main.nCrystal >= 3) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Water:
				max = main.nWater;
				if (main.nCrystal >= 4) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Air:
				max = main.nAir;
				if (main.nCrystal >= 5) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Fire:
				max = main.nFire;
				if (main.nCrystal >= 6) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Darkness:
				max = main.nDarkness;
				if (main.nCrystal >= 6) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Nature:
				max = main.nNature;
				// Each combined world needs at least one completed level in both of the base
				// worlds it is made from, matching the pairs that GetBasicGolemTypes returns.
				// Nature, for example, needs Earth and Water.
				if (main.nEarth>=1 && main.nWater >= 1) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Mud:
				max = main.nMud;
				if (main.nDarkness>=1 && main.nWater >= 1) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Lava:
				max = main.nLava;
				if (main.nEarth>=1 && main.nFire >= 1) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Ice:
				max = main.nIce;
				if (main.nWater>=1 && main.nAir >= 1) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Plasma:
				max = main.nPlasma;
				// Owning the matching premium pack (itemPremiumPack1 here, and 4, 5, 3 and 2 for
				// Mist, Obsidian, Smoke and Steam) skips the base-world prerequisite. This
				// numbering is the same as in GetPremiumShopItemForLevel. The index rule still
				// applies after the skip.
				if ((main.nDarkness>=1 && main.nFire >= 1) || (main.itemPremiumPack1>0)) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Mist:
				max = main.nMist;
				if ((main.nAir>=1 && main.nDarkness >= 1) || (main.itemPremiumPack4>0)) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Obsidian:
				max = main.nObsidian;
				if ((main.nEarth>=1 && main.nDarkness >= 1) || (main.itemPremiumPack5>0)) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Smoke:
				max = main.nSmoke;
				if ((main.nAir>=1 && main.nFire >= 1) || (main.itemPremiumPack3>0)) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Steam:
				max = main.nSteam;
				if ((main.nWater>=1 && main.nFire >= 1) || (main.itemPremiumPack2>0)) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Sand:
				max = main.nSand;
				if (main.nAir>=1 && main.nEarth >= 1)if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Planet:
				max = main.nPlanet;
				// The final world opens once the sixteen non-Planet counters add up to 50 or more.
				// For example, Crystal 7 plus fifteen worlds at 3 each gives 52, which unlocks it.
				// Planet's own counter is not part of that sum.
				if (GetTotalLevelCount(main) >= 50)if (i == 0 || i <= max) val = false;
				break;
			}
		}
		else
		{
			// In the non-premium branch the Crystal stages for Earth, Water, Air and Fire are the
			// same as in premium. Darkness loses its Crystal requirement here, and the combined
			// worlds use a stricter two-level rule or a pack purchase.
			switch (type) {
			case GolemType.Crystal:
				max = main.nCrystal;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Earth:
				max = main.nEarth;
				if (main.nCrystal >= 3) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Water:
				max = main.nWater;
				if (main.nCrystal >= 4) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Air:
				max = main.nAir;
				if (main.nCrystal >= 5) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Fire:
				max = main.nFire;
				if (main.nCrystal >= 6) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Darkness:
				max = main.nDarkness;
				// Darkness has no progress prerequisite for non-premium players. Its access is
				// governed by itemLevelPack1 in IsLevelCoinLocked.
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Nature:
				max = main.nNature;
				// Nature, Lava, Ice and Sand each need two completed levels in both base worlds,
				// or ownership of LevelPack2, which IsLevelCoinLocked and GetShopItemForLevel also
				// tie to these four worlds.
				if ((main.nWater>=2 && main.nEarth >= 2)|| main.itemLevelPack2>0) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Mud:
				max = main.nMud;
				// Mud, Plasma, Mist, Obsidian, Smoke, Steam and Planet apply only the index rule
				// in this branch. Whether they can be entered at all is decided by the pack checks
				// in IsLevelCoinLocked.
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Lava:
				max = main.nLava;
				if ((main.nFire>=2 && main.nEarth >= 2)|| main.itemLevelPack2>0) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Ice:
				max = main.nIce;
				if ((main.nWater>=2 && main.nAir >= 2)|| main.itemLevelPack2>0) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Plasma:
				max = main.nPlasma;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Mist:
				max = main.nMist;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Obsidian:
				max = main.nObsidian;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Smoke:
				max = main.nSmoke;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Steam:
				max = main.nSteam;
				if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Sand:
				max = main.nSand;
				if ((main.nAir>=2 && main.nEarth >= 2)|| main.itemLevelPack2>0) if (i == 0 || i <= max) val = false;
				break;
			case GolemType.Planet:
				max = main.nPlanet;
				if (i == 0 || i <= max) val = false;
				break;
				
			}
		}

		return val;
	}

	//Returns the number of level of a GolemType.
	public static int GetNumberOfLevelOf (GolemType type, MainStateMachine main)
	{
		// These counts line up with GetNextLevelName, where index count − 1 (6 for Crystal, 5 for
		// the sixteen-level worlds, 2 for Planet) is the entry that yields an empty string. The
		// result is the same whatever main holds.
		switch(type)
		{
		case GolemType.Crystal:
			return 7;
		case GolemType.Earth:
			return 6;
		case GolemType.Water:
			return 6;
		case GolemType.Air:
			return 6;
		case GolemType.Fire:
			return 6;
		case GolemType.Darkness:
			return 6;
		case GolemType.Nature:
			return 6;
		case GolemType.Mud:
			return 6;
		case GolemType.Lava:
			return 6;
		case GolemType.Ice:
			return 6;
		case GolemType.Plasma:
			return 6;
		case GolemType.Mist:
			return 6;
		case GolemType.Obsidian:
			return 6;
		case GolemType.Smoke:
			return 6;
		case GolemType.Steam:
			return 6;
		case GolemType.Sand:
			return 6;
		case GolemType.Planet:
			return 3;
		}
		// Reached only for a GolemType value with no case above.
		return 0;
	}

	//Returns the number of levels that the player has completed.
	public static int GetTotalLevelCount (MainStateMachine main)
	{
		// Sums sixteen completion counters and leaves out nPlanet. IsLevelLocked compares this
		// total against 50 to open the final world.
		return main.nCrystal+main.nAir+main.nDarkness+main.nEarth+main.nFire+main.nWater+main.nNature+main.nMud+main.nLava+main.nIce+main.nPlasma+main.nMist+main.nObsidian+main.nSmoke+main.nSteam+main.nSand;
	}

	//Returns whether a ShopItem could be intesting for the player.
	public static bool IsPackInterestingForPlayer (ShopItem item, MainStateMachine main)
	{
		// Items without a case (power-ups, coin bags, ad and full-version items) are always
		// reported as interesting. For the packs, the result is true while at least one world the
		// pack covers still has zero trophies.
		bool ret = true;
		switch (item) {
		case ShopItem.LevelPack1:
			// For this pack the checked worlds are Crystal, Darkness and Planet. For example, with
			// one Crystal trophy, two Darkness trophies and none in Planet, the result is still
			// true.
			if((GetTotalTrophyCountForType(GolemType.Crystal,main)==0)||(GetTotalTrophyCountForType(GolemType.Darkness,main)==0)||(GetTotalTrophyCountForType(GolemType.Planet,main)==0))
				ret=true;
			else
				ret=false;
			break;
		case ShopItem.LevelPack2:
			if((GetTotalTrophyCountForType(GolemType.Sand,main)==0)||(GetTotalTrophyCountForType(GolemType.Nature,main)==0)||(GetTotalTrophyCountForType(GolemType.Lava,main)==0)||(GetTotalTrophyCountForType(GolemType.Ice,main)==0))
				ret=true;
			else
				ret=false;
			break;
		case ShopItem.LevelPack3:
			if((GetTotalTrophyCountForType(GolemType.Plasma,main)==0)||(GetTotalTrophyCountForType(GolemType.Steam,main)==0))
				ret=true;
			else
				ret=false;
			break;
		case ShopItem.LevelPack4:
			if((GetTotalTrophyCountForType(GolemType.Mud,main)==0)||(GetTotalTrophyCountForType(GolemType.Smoke,main)==0))
				ret=true;
			else
				ret=false;
			break;
		case ShopItem.LevelPack5:
			if((GetTotalTrophyCountForType(GolemType.Obsidian,main)==0)||(GetTotalTrophyCountForType(GolemType.Mist,main)==0))
				ret=true;
			else
				ret=false;
			break;
		case ShopItem.PremiumPack1:
			// Each premium pack covers a single world, so it stays interesting only until that
			// world has its first trophy.
			ret = GetTotalTrophyCountForType(GolemType.Plasma,main)==0;
			break;
		case ShopItem.PremiumPack2:
			ret = GetTotalTrophyCountForType(GolemType.Steam,main)==0;
			break;
		case ShopItem.PremiumPack3:
			ret = GetTotalTrophyCountForType(GolemType.Smoke,main)==0;
			break;
		case ShopItem.PremiumPack4:
			ret = GetTotalTrophyCountForType(GolemType.Mist,main)==0;
			break;
		case ShopItem.PremiumPack5:
			ret = GetTotalTrophyCountForType(GolemType.Obsidian,main)==0;
			break;
		}
		return ret;
	}

	//Returns whether the level of the GolemType could be lock by purchasement.
	public static bool IsLevelCoinLocked (GolemType type, MainStateMachine main)
	{
		bool ret = false;
		// PC builds never coin-lock a world, whatever the player has bought.
		if (main.isPC) return false;
		if (main.isPremium) {
			// Premium players keep a list of worlds already unlocked. Only the five premium-pack
			// worlds can be coin-locked, and only while they are absent from that list.
			if (!GolemTypeArrayContains(main.unlockedWorlds,type))
			{
				switch(type)
				{
				case GolemType.Plasma:
					ret = true;
					break;
				case GolemType.Steam:
					ret = true;
					break;
				case GolemType.Smoke:
					ret = true;
					break;
				case GolemType.Mist:
					ret = true;
					break;
				case GolemType.Obsidian:
					ret = true;
					break;
				}
			}
		} else {
			// For non-premium players a world is coin-locked while the count of its level pack is
			// zero or less. Crystal, Earth, Water, Air and Fire have no case here, so they are
			// never coin-locked. LevelPack1 covers Darkness and Planet, LevelPack2 the four
			// two-level worlds, LevelPack3 Plasma and Steam, LevelPack4 Smoke and Mud, and
			// LevelPack5 Mist and Obsidian.
			switch (type) {
			case GolemType.Sand:
				if (main.itemLevelPack2<=0) ret = true;
				break;
			case GolemType.Nature:
				if (main.itemLevelPack2<=0) ret = true;
				break;
			case GolemType.Lava:
				if (main.itemLevelPack2<=0) ret = true;
				break;
			case GolemType.Ice:
				if (main.itemLevelPack2<=0) ret = true;
				break;
			case GolemType.Darkness:
				if (main.itemLevelPack1<=0) ret = true;
				break;
			case GolemType.Plasma:
				if (main.itemLevelPack3<=0) ret = true;
				break;
			case GolemType.Steam:
				if (main.itemLevelPack3<=0) ret = true;
				break;
			case GolemType.Smoke:
				if (main.itemLevelPack4<=0) ret = true;
				break;
			case GolemType.Mist:
				if (main.itemLevelPack5<=0) ret = true;
				break;
			case GolemType.Obsidian:
				if (main.itemLevelPack5<=0) ret = true;
				break;
			case GolemType.Mud:
				if (main.itemLevelPack4<=0) ret = true;
				break;
			case GolemType.Planet:
				if (main.itemLevelPack1<=0) ret = true;
				break;	
			}
		}
		return ret;
	}

	//Returns the number of trophies of a GolemType.
	public static Vector3 GetTrophyCounts(GolemType type, MainStateMachine main)
	{
		// The counts are packed as x = gold, y = silver, z = bronze. None and any other value are
		// skipped. For example, [Gold, None, Silver, Gold] gives (2, 1, 0).
		Vector3 vect = new Vector3();
		TrophyType[] trophies = GetTrophies(type,main);
		int gold=0, silver=0, bronze = 0;
		// An empty array skips the loop and leaves the counts at zero, giving a zero vector.
		if(trophies.Length>0)
		{
			foreach(TrophyType trophy in trophies)
			{
				if(trophy==TrophyType.Gold) gold+=1;
				if(trophy==TrophyType.Silver) silver+=1;
				if(trophy==TrophyType.Bronze) bronze+=1;
			}	
		}
		vect = new Vector3(gold,silver,bronze);
		return vect;
	}

	//Returns the total count of trophies of a GolemType.
	public static float GetTotalTrophyCountForType(GolemType type, MainStateMachine main)
	{
		// Adds the three tiers into one float. The values are small integers, so the sum is exact,
		// and callers such as IsPackInterestingForPlayer can safely compare it with 0.
		Vector3 vect = GetTrophyCounts(type,main);
		return vect.x+vect.y+vect.z;
	}

	//Returns the stamp type of a GolemType.
	public static LevelStamp GetStampForLevel(GolemType type, MainStateMachine main)
	{
		// Starts from STAMP_NONE and only changes it when every slot of the world's trophy array
		// holds a counted trophy.
		LevelStamp ret = LevelStamp.STAMP_NONE;
		TrophyType[] trophies = GetTrophies(type,main);
		Vector3 scores = GetTrophyCounts(type,main);
		int max = trophies.Length;
		int tot =(int)( scores.x+scores.y+scores.z);
		int gold = (int) scores.x;
		// The else binds to the inner if. When every slot is filled, the stamp is gold if all are
		// Gold and red otherwise; when any slot is None, it stays NONE. For example, six Golds
		// gives STAMP_GOLD, five Golds plus one Bronze gives STAMP_RED, and an empty array
		// satisfies 0 == 0 on both tests and gives STAMP_GOLD.
		if (max == tot) if(gold == tot) ret = LevelStamp.STAMP_GOLD; else ret = LevelStamp.STAMP_RED;
		return ret;
	}

	//Returns the trophy type to give for completing a world.
	public static TrophyType GetMedalForEnvironmentComplete(GolemType type, MainStateMachine main)
	{
		// Follows the same "every slot filled" test as GetStampForLevel, but grades the world by
		// the mix of tiers instead of producing a stamp.
		TrophyType ret = TrophyType.None;
		TrophyType[] trophies = GetTrophies(type,main);
		Vector3 scores = GetTrophyCounts(type,main);
		int max = trophies.Length;
		int tot =(int)(scores.x+scores.y+scores.z);
		int gold = (int) scores.x;
		int silver = (int) scores.y;
		int bronze = (int) scores.z;
		// Silver needs strictly more silvers than bronzes, so a tie falls to Bronze. For example,
		// 3 Gold, 2 Silver, 1 Bronze gives Silver, and 2 of each gives Bronze. A world with any
		// None slot gives None.
		if (max == tot) if(gold == tot) ret = TrophyType.Gold;
			else if (silver>bronze) ret = TrophyType.Silver;
			else ret = TrophyType.Bronze;
		return ret;
	}

	//Returns the number of hearts the player has.
	public static int GetSurvivalCount (MainStateMachine main)
	{
		// Counts every true flag across seventeen survival arrays, one per world plus
		// survivalFinal. The order of the loops does not affect the total.
		int count = 0;
		bool val = false;
		foreach (bool survived in main.survivalCrystal) {
			// ToBoolean of a bool returns the same value, so each true entry adds exactly one.
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalAir) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalDarkness) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalEarth) {
			val = System.Convert.ToBoolean(survived);
			if(val)
				count++;
		}
		foreach (bool survived in main.survivalFire) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalWater) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalPlasma) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalMist) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalMud) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalNature) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalSand) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalLava) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalIce) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalObsidian) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalSteam) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalSmoke) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		foreach (bool survived in main.survivalFinal) {
			val = System.Convert.ToBoolean(survived);
			if(val) count++;
		}
		return count;
	}

	//Returns the number of gold Medals the player has. 
	public static float GetGoldMedalCount(MainStateMachine main)
	{
		// Adds the gold/silver/bronze vectors of all seventeen worlds, Planet included, and
		// returns only the x (gold) component. For example, (2,1,0) plus (1,0,3) makes 3.
		Vector3 vect;
		vect = new Vector3 ();
		vect+=GetTrophyCounts(GolemType.Crystal,main);
		vect+=GetTrophyCounts(GolemType.Air,main);
		vect+=GetTrophyCounts(GolemType.Darkness,main);
		vect+=GetTrophyCounts(GolemType.Earth,main);
		vect+=GetTrophyCounts(GolemType.Fire,main);
		vect+=GetTrophyCounts(GolemType.Water,main);
		vect+=GetTrophyCounts(GolemType.Plasma,main);
		vect+=GetTrophyCounts(GolemType.Mist,main);
		vect+=GetTrophyCounts(GolemType.Mud,main);
		vect+=GetTrophyCounts(GolemType.Nature,main);
		vect+=GetTrophyCounts(GolemType.Sand,main);
		vect+=GetTrophyCounts(GolemType.Lava,main);
		vect+=GetTrophyCounts(GolemType.Ice,main);
		vect+=GetTrophyCounts(GolemType.Obsidian,main);
		vect+=GetTrophyCounts(GolemType.Steam,main);
		vect+=GetTrophyCounts(GolemType.Smoke,main);
		vect+=GetTrophyCounts(GolemType.Planet,main);
		Debug.Log("result2="+vect);
		return vect.x;
	}

	//Returns the name of a GolemType.
	public static string GetLevelName(GolemType type)
	{
		// Localized world title looked up by text key. Planet uses its own key instead of a
		// "level_selection" one, and a type with no case returns null.
		string str = null;
		switch(type)
		{
		case GolemType.Crystal:
			str = TextManager.GetText("level_selection_crystal_02");
			break;
		case GolemType.Earth:
			str = TextManager.GetText("level_selection_earth_02");
			break;
		case GolemType.Air:
			str = TextManager.GetText("level_selection_air_02");
			break;
		case GolemType.Water:
			str = TextManager.GetText("level_selection_water_02");
			break;
		case GolemType.Fire:
			str = TextManager.GetText("level_selection_fire_02");
			break;
		case GolemType.Darkness:
			str = TextManager.GetText("level_selection_darkness_02");
			break;
		case GolemType.Nature:
			str = TextManager.GetText("level_selection_nature_02");
			break;
		case GolemType.Ice:
			str = TextManager.GetText("level_selection_ice_02");
			break;
		case GolemType.Mud:
			str = TextManager.GetText("level_selection_mud_02");
			break;
		case GolemType.Lava:
			str = TextManager.GetText("level_selection_lava_02");
			break;
		case GolemType.Smoke:
			str = TextManager.GetText("level_selection_smoke_02");
			break;
		case GolemType.Mist:
			str = TextManager.GetText("level_selection_mist_02");
			break;
		case GolemType.Obsidian:
			str = TextManager.GetText("level_selection_obsidian_02");
			break;
		case GolemType.Sand:
			str = TextManager.GetText("level_selection_sand_02");
			break;
		case GolemType.Plasma:
			str = TextManager.GetText("level_selection_plasma_02");
			break;
		case GolemType.Steam:
			str = TextManager.GetText("level_selection_steam_02");
			break;
		case GolemType.Planet:
			str = TextManager.GetText("m_racunas_fortress");
			break;
		}
		return str;
	}

	//Returns if a specific GolemType if within a GolemType array.
	public static bool GolemTypeArrayContains(GolemType[] array, GolemType val)
	{
		// Linear scan that stops at the first match. An empty array returns false, and duplicate
		// entries do not change the result.
		bool ret = false;
		if (array.Length > 0) {
			foreach(GolemType element in array)
			{
				if(element==val)
				{
					ret=true;
					break;
				}
			}
		}
		return ret;
	}

	//Returns if a specific HelpElement if within a HelpElement array.
	public static bool ElementArrayContains(HelpElement[] array, HelpElement val)
	{
		// Same scan as GolemTypeArrayContains, applied to HelpElement values.
		bool ret = false;
		if (array.Length > 0) {
			foreach(HelpElement element in array)
			{
				if(element==val)
				{
					ret=true;
					break;
				}
			}
		}
		return ret;
	}

	//Increments the progress of a level in the MainState.
	public static MainStateMachine IncrementProgress (GolemType type, MainStateMachine main, int val)
	{
		return main;
	}

	//Returns the array of trophies for a GolemType.
	public static TrophyType[] GetTrophies (GolemType type, MainStateMachine main) {
		// Returns null when main is missing or the type has no case. GetTrophyCounts,
		// GetStampForLevel and GetMedalForEnvironmentComplete all read Length on this result.
		TrophyType[] temp = null;
		if (!main) return temp;
		switch (type) {
		case GolemType.Crystal:
			temp = main.trophiesCrystal;
			break;
		case GolemType.Earth:
			temp = main.trophiesEarth;
			break;
		case GolemType.Water:
			temp = main.trophiesWater;
			break;
		case GolemType.Air:
			temp = main.trophiesAir;
			break;
		case GolemType.Fire:
			temp = main.trophiesFire;
			break;
		case GolemType.Darkness:
			temp = main.trophiesDarkness;
			break;
		case GolemType.Nature:
			temp = main.trophiesNature;
			break;
		case GolemType.Mud:
			temp = main.trophiesMud;
			break;
		case GolemType.Lava:
			temp = main.trophiesLava;
			break;
		case GolemType.Ice:
			temp = main.trophiesIce;
			break;
		case GolemType.Plasma:
			temp = main.trophiesPlasma;
			break;
		case GolemType.Mist:
			temp = main.trophiesMist;
			break;
		case GolemType.Obsidian:
			temp = main.trophiesObsidian;
			break;
		case GolemType.Smoke:
			temp = main.trophiesSmoke;
			break;
		case GolemType.Steam:
			temp = main.trophiesSteam;
			break;
		case GolemType.Sand:
			temp = main.trophiesSand;
			break;
		case GolemType.Planet:
			temp = main.trophiesFinal;
			break;
		}
		return temp;
	}

	public static string GetAchievementName(Achievement type)
	{
		// Starts from the enum member's own name, so an Achievement value with no case below shows
		// that name instead of localized text.
		string toText = "" + type;
		switch(type){
		case Achievement.CrystalConundrum:
			toText = TextManager.GetText("a_crystal_title");
			break;
		case Achievement.FlamingFiasco:
			toText = TextManager.GetText("a_fire_title");
			break;
		case Achievement.AquaticAdventure:
			toText = TextManager.GetText("a_water_title");
			break;
		case Achievement.Nightwalker:
			toText = TextManager.GetText("a_darkness_title");
			break;
		case Achievement.Vertigo:
			toText = TextManager.GetText("a_wind_title");
			break;
		case Achievement.OneSteppeAtATime:
			toText = TextManager.GetText("a_earth_title");
			break;
		case Achievement.FullyCharged:
			toText = TextManager.GetText("a_plasma_title");
			break;
		case Achievement.Mystery:
			toText = TextManager.GetText("a_myst_title");
			break;
		case Achievement.SwampThing:
			toText = TextManager.GetText("a_mud_title");
			break;
		case Achievement.BackToNature:
			toText = TextManager.GetText("a_nature_title");
			break;
		case Achievement.JustDeserts:
			toText = TextManager.GetText("a_sand_title");
			break;
		case Achievement.VolcanoEscape:
			toText = TextManager.GetText("a_lava_title");
			break;
		case Achievement.WinterWonderland:
			toText = TextManager.GetText("a_ice_title");
			break;
		case Achievement.ObsidianHeart:
			toText = TextManager.GetText("a_obsidian_title");
			break;
		case Achievement.SteamBath:
			toText = TextManager.GetText("a_steam_title");
			break;
		case Achievement.SmokedOut:
			toText = TextManager.GetText("a_smoke_title");
			break;
		case Achievement.Champion:
			toText = TextManager.GetText("a_champion_title");
			break;
		case Achievement.FireMastery:
			toText = TextManager.GetText("a_fire_master_title");
			break;
		case Achievement.EarthMastery:
			toText = TextManager.GetText("a_earth_master_title");
			break;
		case Achievement.AirMastery:
			toText = TextManager.GetText("a_wind_master_title");
			break;
		case Achievement.DarknessMastery:
			toText = TextManager.GetText("a_darkness_master_title");
			break;
		case Achievement.WaterMastery:
			toText = TextManager.GetText("a_warter_master_title");
			break;
		case Achievement.Heart1:
			toText = TextManager.GetText("a_survival1_title");
			break;
		case Achievement.Heart2:
			toText = TextManager.GetText("a_survival2_title");
			break;
		case Achievement.Heart3:
			toText = TextManager.GetText("a_survival3_title");
			break;
		case Achievement.Heart4:
			toText = TextManager.GetText("a_survival4_title");
			break;
		case Achievement.Heart5:
			toText = TextManager.GetText("a_survival5_title");
			break;
		case Achievement.Heart6:
			toText = TextManager.GetText("a_survival6_title");
			break;
		case Achievement.Heart7:
			toText = TextManager.GetText("a_survival7_title");
			break;
		case Achievement.Heart8:
			toText = TextManager.GetText("a_survival8_title");
			break;
		case Achievement.Heart9:
			toText = TextManager.GetText("a_survival9_title");
			break;
		case Achievement.Heart10:
			toText = TextManager.GetText("a_survival10_title");
			break;
		case Achievement.Heart25:
			toText = TextManager.GetText("a_survival_hero_title");
			break;
		case Achievement.Heart50:
			toText = TextManager.GetText("a_survival_titan_title");
			break;
		case Achievement.Heart100:
			toText = TextManager.GetText("a_survival_inmortal_title");
			break;
		case Achievement.Coin10:
			toText = TextManager.GetText("a_10gold_title");
			break;
		case Achievement.Coin20:
			toText = TextManager.GetText("a_20gold_title");
			break;
		case Achievement.Coin30:
			toText = TextManager.GetText("a_30gold_title");
			break;
		case Achievement.Coin40:
			toText = TextManager.GetText("a_40gold_title");
			break;
		case Achievement.Coin50:
			toText = TextManager.GetText("a_50gold_title");
			break;
		case Achievement.Coin100:
			toText = TextManager.GetText("a_100gold_title");
			break;
		case Achievement.FlyBy:
			toText = TextManager.GetText("a_flyby_title");
			break;
		case Achievement.BugzerCombo:
			toText = TextManager.GetText("a_hunter_title");
			break;
		case Achievement.JailBird:
			toText = TextManager.GetText("a_jail_title");
			break;
		case Achievement.Sheriff:
			toText = TextManager.GetText("a_fast_title");
			break;
		case Achievement.SlamDunk:
			toText = TextManager.GetText("a_slam_title");
			break;
		case Achievement.AroundTheWorld:
			toText = TextManager.GetText("a_around_title");
			break;
		case Achievement.Poker:
			toText = TextManager.GetText("a_poker_title");
			break;
		case Achievement.BBQ:
			toText = TextManager.GetText("a_bbq_title");
			break;
		case Achievement.HighVoltage:
			toText = TextManager.GetText("a_charge_title");
			break;	
		case Achievement.CreditsCoins:
			toText = TextManager.GetText("a_credits_coins");
			break;	
		case Achievement.FacebookCoins:
			Debug.Log("FacebookCoins");
			toText = TextManager.GetText("a_facebook_coins");
			break;	
		case Achievement.TwitterCoins:
			toText = TextManager.GetText("a_twitter_coins");
			break;	
		}
		return toText;
	}

	public static string GetAchievementDesc(Achievement type)
	{
		// The fixed starting text is what any Achievement value without a case returns.
		string toText = "TEST DESCRIPTION";
		switch(type){
		case Achievement.CrystalConundrum:
			toText = TextManager.GetText("a_crystal_desc");
			break;
		case Achievement.FlamingFiasco:
			toText = TextManager.GetText("a_fire_desc");
			break;
		case Achievement.AquaticAdventure:
			toText = TextManager.GetText("a_water_desc");
			break;
		case Achievement.Nightwalker:
			toText = TextManager.GetText("a_darkness_desc");
			break;
		case Achievement.Vertigo:
			toText = TextManager.GetText("a_wind_desc");
			break;
		case Achievement.OneSteppeAtATime:
			toText = TextManager.GetText("a_earth_desc");
			break;
		case Achievement.FullyCharged:
			toText = TextManager.GetText("a_plasma_desc");
			break;
		case Achievement.Mystery:
			toText = TextManager.GetText("a_myst_desc");
			break;
		case Achievement.SwampThing:
			toText = TextManager.GetText("a_mud_desc");
			break;
		case Achievement.BackToNature:
			toText = TextManager.GetText("a_nature_desc");
			break;
		case Achievement.JustDeserts:
			toText = TextManager.GetText("a_sand_desc");
			break;
		case Achievement.VolcanoEscape:
			toText = TextManager.GetText("a_lava_desc");
			break;
		case Achievement.WinterWonderland:
			toText = TextManager.GetText("a_ice_desc");
			break;
		case Achievement.ObsidianHeart:
			toText = TextManager.GetText("a_obsidian_desc");
			break;
		case Achievement.SteamBath:
			toText = TextManager.GetText("a_steam_desc");
			break;
		case Achievement.SmokedOut:
			toText = TextManager.GetText("a_smoke_desc");
			break;
		case Achievement.Champion:
			toText = TextManager.GetText("a_champion_desc");
			break;
		case Achievement.FireMastery:
			toText = TextManager.GetText("a_fire_master_desc");
			break;
		case Achievement.EarthMastery:
			toText = TextManager.GetText("a_earth_master_desc");
			break;
		case Achievement.AirMastery:
			toText = TextManager.GetText("a_wind_master_desc");
			break;
		case Achievement.DarknessMastery:
			toText = TextManager.GetText("a_darkness_master_desc");
			break;
		case Achievement.WaterMastery:
			toText = TextManager.GetText("a_water_master_desc");
			break;
		case Achievement.Heart1:
			toText = TextManager.GetText("a_survival1_desc");
			break;
		case Achievement.Heart2:
			toText = TextManager.GetText("a_survival2_desc");
			break;
		case Achievement.Heart3:
			toText = TextManager.GetText("a_survival3_desc");
			break;
		case Achievement.Heart4:
			toText = TextManager.GetText("a_survival4_desc");
			break;
		case Achievement.Heart5:
			toText = TextManager.GetText("a_survival5_desc");
			break;
		case Achievement.Heart6:
			toText = TextManager.GetText("a_survival6_desc");
			break;
		case Achievement.Heart7:
			toText = TextManager.GetText("a_survival7_desc");
			break;
		case Achievement.Heart8:
			toText = TextManager.GetText("a_survival8_desc");
			break;
		case Achievement.Heart9:
			toText = TextManager.GetText("a_survival9_desc");
			break;
		case Achievement.Heart10:
			toText = TextManager.GetText("a_survival10_desc");
			break;
		case Achievement.Heart25:
			toText = TextManager.GetText("a_survival_hero_desc");
			break;
		case Achievement.Heart50:
			toText = TextManager.GetText("a_survival_titan_desc");
			break;
		case Achievement.Heart100:
			toText = TextManager.GetText("a_survival_inmortal_desc");
			break;
		case Achievement.Coin10:
			toText = TextManager.GetText("a_10gold_desc");
			break;
		case Achievement.Coin20:
			toText = TextManager.GetText("a_20gold_desc");
			break;
		case Achievement.Coin30:
			toText = TextManager.GetText("a_30gold_desc");
			break;
		case Achievement.Coin40:
			toText = TextManager.GetText("a_40gold_desc");
			break;
		case Achievement.Coin50:
			toText = TextManager.GetText("a_50gold_desc");
			break;
		case Achievement.Coin100:
			toText = TextManager.GetText("a_100gold_desc");
			break;
		case Achievement.FlyBy:
			toText = TextManager.GetText("a_flyby_desc");
			break;
		case Achievement.BugzerCombo:
			toText = TextManager.GetText("a_hunter_desc");
			break;
		case Achievement.JailBird:
			toText = TextManager.GetText("a_jail_desc");
			break;
		case Achievement.Sheriff:
			toText = TextManager.GetText("a_fast_desc");
			break;
		case Achievement.SlamDunk:
			toText = TextManager.GetText("a_slam_desc");
			break;
		case Achievement.AroundTheWorld:
			toText = TextManager.GetText("a_around_desc");
			break;
		case Achievement.Poker:
			toText = TextManager.GetText("a_poker_desc");
			break;
		case Achievement.BBQ:
			toText = TextManager.GetText("a_bbq_desc");
			break;
		case Achievement.HighVoltage:
			toText = TextManager.GetText("a_charge_desc");
			break;	
		case Achievement.CreditsCoins:
			// The credits and social-media coin achievements have an empty description, while
			// GetAchievementName still gives them a localized title.
			toText = string.Empty;
			break;	
		case Achievement.FacebookCoins:
			Debug.Log("FacebookCoins");
			toText = string.Empty;
			break;	
		case Achievement.TwitterCoins:
			toText = string.Empty;
			break;	
		}
		
		return toText;
	}

	public static float GetAchievementReward(Achievement type)
	{
		// Each case adds to zero, so the result is that case's fixed coin amount, and an
		// Achievement value with no case yields 0. World achievements pay 50 and mastery
		// achievements pay 100. Heart1–Heart10 pay 50, then Heart25 pays 100, Heart50 pays 250 and
		// Heart100 pays 500. Coin10–Coin40 pay 50, Coin50 pays 100 and Coin100 pays 500.
		float reward = 0;
		switch(type){
		case Achievement.CrystalConundrum:
			reward+=50;
			break;
		case Achievement.FlamingFiasco:
			reward+=50;
			break;
		case Achievement.AquaticAdventure:
			reward+=50;
			break;
		case Achievement.Nightwalker:
			reward+=50;
			break;
		case Achievement.Vertigo:
			reward+=50;
			break;
		case Achievement.OneSteppeAtATime:
			reward+=50;
			break;
		case Achievement.FullyCharged:
			reward+=50;
			break;
		case Achievement.Mystery:
			reward+=50;
			break;
		case Achievement.SwampThing:
			reward+=50;
			break;
		case Achievement.BackToNature:
			reward+=50;
			break;
		case Achievement.JustDeserts:
			reward+=50;
			break;
		case Achievement.VolcanoEscape:
			reward+=50;
			break;
		case Achievement.WinterWonderland:
			reward+=50;
			break;
		case Achievement.ObsidianHeart:
			reward+=50;
			break;
		case Achievement.SteamBath:
			reward+=50;
			break;
		case Achievement.SmokedOut:
			reward+=50;
			break;
		case Achievement.Champion:
			reward+=50;
			break;
		case Achievement.FireMastery:
			reward+=100;
			break;
		case Achievement.EarthMastery:
			reward+=100;
			break;
		case Achievement.AirMastery:
			reward+=100;
			break;
		case Achievement.DarknessMastery:
			reward+=100;
			break;
		case Achievement.WaterMastery:
			reward+=100;
			break;
		case Achievement.Heart1:
			reward+=50;
			break;
		case Achievement.Heart2:
			reward+=50;
			break;
		case Achievement.Heart3:
			reward+=50;
			break;
		case Achievement.Heart4:
			reward+=50;
			break;
		case Achievement.Heart5:
			reward+=50;
			break;
		case Achievement.Heart6:
			reward+=50;
			break;
		case Achievement.Heart7:
			reward+=50;
			break;
		case Achievement.Heart8:
			reward+=50;
			break;
		case Achievement.Heart9:
			reward+=50;
			break;
		case Achievement.Heart10:
			reward+=50;
			break;
		case Achievement.Heart25:
			reward+=100;
			break;
		case Achievement.Heart50:
			reward+=250;
			break;
		case Achievement.Heart100:
			reward+=500;
			break;
		case Achievement.Coin10:
			reward+=50;
			break;
		case Achievement.Coin20:
			reward+=50;
			break;
		case Achievement.Coin30:
			reward+=50;
			break;
		case Achievement.Coin40:
			reward+=50;
			break;
		case Achievement.Coin50:
			reward+=100;
			break;
		case Achievement.Coin100:
			reward+=500;
			break;
		case Achievement.FlyBy:
			reward+=100;
			break;
		case Achievement.BugzerCombo:
			reward+=100;
			break;
		case Achievement.JailBird:
			reward+=100;
			break;
		case Achievement.Sheriff:
			reward+=100;
			break;
		case Achievement.SlamDunk:
			reward+=100;
			break;
		case Achievement.AroundTheWorld:
			reward+=100;
			break;
		case Achievement.Poker:
			reward+=100;
			break;
		case Achievement.BBQ:
			reward+=100;
			break;
		case Achievement.HighVoltage:
			reward+=100;
			break;
		case Achievement.CreditsCoins:
			reward+=100;
			break;	
		case Achievement.FacebookCoins:
			reward+=50;
			break;	
		case Achievement.TwitterCoins:
			reward+=50;
			break;
		}
		return reward;
	}

	//Returns whether an item of the shop is a cash item or not.
	public static bool IsCashItem(ShopItem item)
	{
		// Every item defaults to a cash item. The nine items set to false here are exactly the
		// ones GetItemCost gives a non-negative coin price, so the two methods must change
		// together.
		bool ret = true;
		switch (item) {
		case ShopItem.ExtraTime:
			ret = false;
			break;
		case ShopItem.DeathTouch:
			ret = false;
			break;
		case ShopItem.Telekinesis:
			ret = false;
			break;
		case ShopItem.SkipLevel:
			ret = false;
			break;
		case ShopItem.PremiumPack1:
			ret=false;
			break;
		case ShopItem.PremiumPack2:
			ret=false;
			break;
		case ShopItem.PremiumPack3:
			ret=false;
			break;
		case ShopItem.PremiumPack4:
			ret=false;
			break;
		case ShopItem.PremiumPack5:
			ret=false;
			break;
		}
		return ret;
	}

	//Returns the name of an item
	public static string GetItemName(ShopItem item)
	{
		// Localized shop title by key. LevelPack1 uses the "darkness" pack key, and any item
		// without a case returns null.
		string str=null;
		switch (item) {
		case ShopItem.ExtraTime:
			str = TextManager.GetText("shop_time_title");
			break;
		case ShopItem.DeathTouch:
			str = TextManager.GetText("shop_death_title");
			break;
		case ShopItem.Telekinesis:
			str = TextManager.GetText("shop_tele_title");
			break;
		case ShopItem.SkipLevel:
			str = TextManager.GetText("shop_skip_title");
			break;
		case ShopItem.Bag1000:
			str = TextManager.GetText("a_bag1000_title");
			break;
		case ShopItem.Bag2500:
			str = TextManager.GetText("a_bag2500_title");
			break;
		case ShopItem.Bag5000:
			str = TextManager.GetText("a_bag5000_title");
			break;
		case ShopItem.RemoveAdds:
			str = TextManager.GetText("shop_adds_title");
			break;
		case ShopItem.FullVersion:
			str= TextManager.GetText("shop_full_title");
			break;
		case ShopItem.LevelPack1:
			str= TextManager.GetText("shop_pack_darkness_title");
			break;
		case ShopItem.LevelPack2:
			str= TextManager.GetText("shop_pack_combined_title");
			break;
		case ShopItem.LevelPack3:
			str= TextManager.GetText("shop_pack_steam_title");
			break;
		case ShopItem.LevelPack4:
			str= TextManager.GetText("shop_pack_mud_title");
			break;
		case ShopItem.LevelPack5:
			str= TextManager.GetText("shop_pack_mist_title");
			break;
		case ShopItem.PremiumPack1:
			str = TextManager.GetText("shop_premium_pack_plasma_title");
			break;
		case ShopItem.PremiumPack2:
			str = TextManager.GetText("shop_premium_pack_steam_title");
			break;
		case ShopItem.PremiumPack3:
			str = TextManager.GetText("shop_premium_pack_smoke_title");
			break;
		case ShopItem.PremiumPack4:
			str = TextManager.GetText("shop_premium_pack_mist_title");
			break;
		case ShopItem.PremiumPack5:
			str = TextManager.GetText("shop_premium_pack_obsidian_title");
			break;
		case ShopItem.RemoveAdds2:
			str = TextManager.GetText("shop_get_coins");
			break;
		}
		return str;
	}

	//Returns the description of an item
	public static string GetItemDesc(ShopItem item)
	{
		// Pairs key for key with GetItemName. An item with no case returns null here as well.
		string str=null;
		switch (item) {
		case ShopItem.ExtraTime:
			str = TextManager.GetText("shop_time_desc");
			break;
		case ShopItem.DeathTouch:
			str = TextManager.GetText("shop_death_desc");
			break;
		case ShopItem.Telekinesis:
			str = TextManager.GetText("shop_tele_desc");
			break;
		case ShopItem.SkipLevel:
			str = TextManager.GetText("shop_skip_desc");
			break;
		case ShopItem.Bag1000:
			str = TextManager.GetText("a_bag1000_desc");
			break;
		case ShopItem.Bag2500:
			str = TextManager.GetText("a_bag2500_desc");
			break;
		case ShopItem.Bag5000:
			str = TextManager.GetText("a_bag5000_desc");
			break;
		case ShopItem.RemoveAdds:
			str = TextManager.GetText("shop_adds_desc");
			break;
		case ShopItem.FullVersion:
			str= TextManager.GetText("shop_full_desc");
			break;
		case ShopItem.LevelPack1:
			str= TextManager.GetText("shop_pack_darkness_desc");
			break;
		case ShopItem.LevelPack2:
			str= TextManager.GetText("shop_pack_combined_desc");
			break;
		case ShopItem.LevelPack3:
			str= TextManager.GetText("shop_pack_steam_desc");
			break;
		case ShopItem.LevelPack4:
			str= TextManager.GetText("shop_pack_mud_desc");
			break;
		case ShopItem.LevelPack5:
			str= TextManager.GetText("shop_pack_mist_desc");
			break;
		case ShopItem.PremiumPack1:
			str = TextManager.GetText("shop_premium_pack_plasma_desc");
			break;
		case ShopItem.PremiumPack2:
			str = TextManager.GetText("shop_premium_pack_steam_desc");
			break;
		case ShopItem.PremiumPack3:
			str = TextManager.GetText("shop_premium_pack_smoke_desc");
			break;
		case ShopItem.PremiumPack4:
			str = TextManager.GetText("shop_premium_pack_mist_desc");
			break;
		case ShopItem.PremiumPack5:
			str = TextManager.GetText("shop_premium_pack_obsidian_desc");
			break;
		case ShopItem.RemoveAdds2:
			str = TextManager.GetText("a_get_extra_coins_desc");
			break;
		}
		return str;
	}

	//Returns the corresponding ShopItem for a GolemType.
	public static ShopItem GetShopItemForLevel(GolemType type)
	{
		// Starts at the enum's zero value, which Crystal and any type without a case return. The
		// groups match the pack checks in IsLevelCoinLocked and IsPackInterestingForPlayer. The
		// exception is that the four base worlds Air, Fire, Water and Earth also map to LevelPack1
		// here.
		ShopItem item = new ShopItem();
		switch (type) {
		case GolemType.Air:
			item=ShopItem.LevelPack1;
			break;
		case GolemType.Fire:
			item=ShopItem.LevelPack1;
			break;
		case GolemType.Water:
			item=ShopItem.LevelPack1;
			break;
		case GolemType.Earth:
			item=ShopItem.LevelPack1;
			break;
		case GolemType.Darkness:
			item=ShopItem.LevelPack1;
			break;
		case GolemType.Nature:
			item=ShopItem.LevelPack2;
			break;
		case GolemType.Mud:
			item=ShopItem.LevelPack4;
			break;
		case GolemType.Lava:
			item=ShopItem.LevelPack2;
			break;
		case GolemType.Ice:
			item=ShopItem.LevelPack2;
			break;
		case GolemType.Plasma:
			item=ShopItem.LevelPack3;
			break;
		case GolemType.Mist:
			item=ShopItem.LevelPack5;
			break;
		case GolemType.Obsidian:
			item=ShopItem.LevelPack5;
			break;
		case GolemType.Smoke:
			item=ShopItem.LevelPack4;
			break;
		case GolemType.Steam:
			item=ShopItem.LevelPack3;
			break;
		case GolemType.Sand:
			item=ShopItem.LevelPack2;
			break;
		case GolemType.Planet:
			item=ShopItem.LevelPack1;
			break;
		}
		return item;
	}

	//Returns the corresponding premium ShopItem for a GolemType.
	public static ShopItem GetPremiumShopItemForLevel(GolemType type)
	{
		// Only the five premium worlds have a pack, and every other type gets the enum's zero
		// value. The numbering matches the itemPremiumPack fields that IsLevelLocked checks.
		ShopItem item = new ShopItem();
		switch (type) {
		case GolemType.Plasma:
			item =  ShopItem.PremiumPack1;
				break;
		case GolemType.Steam:
			item =  ShopItem.PremiumPack2;
			break;
		case GolemType.Smoke:
			item =  ShopItem.PremiumPack3;
			break;
		case GolemType.Mist:
			item =  ShopItem.PremiumPack4;
			break;
		case GolemType.Obsidian:
			item =  ShopItem.PremiumPack5;
			break;
		}
		return item;
	}

	//Returns the cost of an specific ShopItem in string.
	public static string GetItemCostStr(ShopItem item)
	{
		// Items with a coin price show that number, for example "100" for ExtraTime. Items priced
		// at −1, which are the cash items in IsCashItem, show the localized "shop_buy" text
		// instead.
		string str = TextManager.GetText("shop_buy");
		int cost = GetItemCost(item);
		if (cost>=0) str = "" + cost;
		return str;
	}

	//Returns the cost of an specific ShopItem.
	public static int GetItemCost(ShopItem item)
	{
		// −1 marks an item with no coin price. GetItemCostStr relies on any negative value for
		// that.
		int val = -1;
		switch (item) {
		case ShopItem.ExtraTime:
			val = 100;
			break;
		case ShopItem.DeathTouch:
			val = 100;
			break;
		case ShopItem.Telekinesis:
			val = 100;
			break;
		case ShopItem.SkipLevel:
			val = 100;
			break;
		case ShopItem.PremiumPack1:
			val=500;
			break;
		case ShopItem.PremiumPack2:
			val=500;
			break;
		case ShopItem.PremiumPack3:
			val=500;
			break;
		case ShopItem.PremiumPack4:
			val=500;
			break;
		case ShopItem.PremiumPack5:
			val=500;
			break;
		}
		return val;
	}

	//Returns the maximum cap to a ShopItem.
	public static int GetItemCap(ShopItem item)
	{
		// Items without a case may be held up to 10 at a time. Coin bags are capped at 0, and the
		// one-off purchases (ad removal, full version and every level or premium pack) are capped
		// at 1.
		int val = 10;
		switch (item) {
		case ShopItem.Bag1000:
			val= 0;
			break;
		case ShopItem.Bag2500:
			val= 0;
			break;
		case ShopItem.Bag5000:
			val= 0;
			break;
		case ShopItem.RemoveAdds:
			val= 1;
			break;
		case ShopItem.FullVersion:
			val= 1;
			break;
		case ShopItem.LevelPack1:
			val= 1;
			break;
		case ShopItem.LevelPack2:
			val= 1;
			break;
		case ShopItem.LevelPack3:
			val= 1;
			break;
		case ShopItem.LevelPack4:
			val= 1;
			break;
		case ShopItem.LevelPack5:
			val= 1;
			break;
		case ShopItem.PremiumPack1:
			val= 1;
			break;
		case ShopItem.PremiumPack2:
			val= 1;
			break;
		case ShopItem.PremiumPack3:
			val= 1;
			break;
		case ShopItem.PremiumPack4:
			val= 1;
			break;
		case ShopItem.PremiumPack5:
			val= 1;
			break;
		}
		return val;
	}

	//Returns whether a cursor is on a Rect.
	public static bool IsMouseOverRect(Rect rt)
	{
		bool ret = false;
		float xpos = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom of the screen, while Rect values here count
		// from the top, so y is flipped. For example, with Screen.height 600, a mouse y of 100
		// becomes 500.
		float ypos = Screen.height - Input.mousePosition.y;

		// The comparisons are strict, so a cursor exactly on an edge counts as outside.
		if (xpos > rt.xMin && xpos < rt.xMax && ypos > rt.yMin && ypos < rt.yMax) ret = true;
		return ret;
	}

	//Returns whether a cursor is on a circunference.
	public static bool IsMouseOverCirc(Rect rt)
	{
		bool ret = false;
		float xpos = Input.mousePosition.x;
		float ypos = Screen.height - Input.mousePosition.y;

		// The circle is centered in the rect and its radius is half the rect's width. For example,
		// xMin 100 and xMax 200 give center 150 and radius 50. The rect's height does not affect
		// the radius.
		float centerX = (rt.xMax + rt.xMin)/2;
		float centerY = (rt.yMax + rt.yMin)/2;
		float r = Mathf.Sqrt(Mathf.Pow(xpos-centerX,2)+Mathf.Pow(ypos-centerY,2));

		// The distance must be strictly less than the radius, so a point on the rim counts as
		// outside.
		if(r < rt.xMax - centerX) ret = true;
		return ret;
	}

	//Returns whether a cursor is on a circunference scaled scale.
	public static bool IsMouseOverCirc2(Rect rt, float scale)
	{
		bool ret = false;
		float xpos = Input.mousePosition.x;
		float ypos = Screen.height - Input.mousePosition.y;
		
		float centerX = (rt.xMax + rt.xMin)/2;
		float centerY = (rt.yMax + rt.yMin)/2;
		float r = Mathf.Sqrt(Mathf.Pow(xpos-centerX,2)+Mathf.Pow(ypos-centerY,2));

		// Same test as IsMouseOverCirc with the radius multiplied by scale. For example, a
		// 100-wide rect with scale 1.2 accepts distances under 60.
		if(r < (rt.xMax - centerX)*scale) ret = true;
		return ret;
	}

	//Calculates the real time trophy of a Level.
	public static int CalculateScore(LevelStateMachine levelState)
	{
		// Points follow a ladder of Bronze 1, Silver 5, Gold 20, and the award is the new trophy's
		// value minus the value of lastTrophy. For example, Gold over a previous Bronze gives 20 −
		// 1 = 19, and Silver over Bronze gives 4. A trophy equal to or below the previous one, or
		// a trophiesWonSoFar of None, gives 0.
		int val = 0;
		switch (levelState.trophiesWonSoFar) {
		case TrophyType.Bronze:
			if(levelState.lastTrophy==TrophyType.None) val = 1; else val = 0;
			break;
		case TrophyType.Silver:
			if(levelState.lastTrophy==TrophyType.None) val = 5; else if (levelState.lastTrophy == TrophyType.Bronze) val = 4; else val=0;
			break;
		case TrophyType.Gold:
			if (levelState.lastTrophy == TrophyType.None) val = 20; else if (levelState.lastTrophy == TrophyType.Bronze) val = 19; else if (levelState.lastTrophy == TrophyType.Silver) val = 15; else val=0;
			break;
		}
		return val;
	}

	//Returns the maximum level available in demo.
	public static int GetDemoMaxLevel(GolemType type)
	{
		return 7;
	}

	//Returns the Basic GolemType from an specific HelpElement.
	public static GolemType GetBasicGolemFromHelpElements(HelpElement element)
	{
		// Only the six basic help elements have a case. Any other element returns the enum's zero
		// value.
		GolemType type = new GolemType ();
		switch (element) {
		case HelpElement.Crystal:
			type=GolemType.Crystal;
			break;
		case HelpElement.Air:
			type=GolemType.Air;
			break;
		case HelpElement.Darkness:
			type=GolemType.Darkness;
			break;
		case HelpElement.Fire:
			type=GolemType.Fire;
			break;
		case HelpElement.Water:
			type=GolemType.Water;
			break;
		case HelpElement.Earth:
			type=GolemType.Earth;
			break;
		}
		return type;
	}

	//Returns the corresponding GolemType for two HelpElements.
	public static GolemType GetGolemTypeFromHelpElements(HelpElement element, HelpElement element2)
	{
		GolemType type = new GolemType ();
		int typeInt = new int();
		// With no second element, the first is cast by its integer value, so the result is
		// whichever GolemType shares that number. Planet is then set by name rather than relying
		// on the cast.
		if (element2 == HelpElement.None) {
			typeInt = (int)element;
			type=(GolemType)typeInt;
			if(element == HelpElement.Planet) type = GolemType.Planet;
		} else {
			// Crystal has no case in the switch below, so a Crystal first element keeps this
			// result whatever the second element is.
			if (element == HelpElement.Crystal) type = GolemType.Crystal;
			switch (element) {

					// The pair table is symmetric: swapping the two elements gives the same type,
					// so (Water, Fire) and (Fire, Water) both give Steam. A pair whose second
					// element is not one of the five listed leaves type at the enum's zero value.
					case HelpElement.Air:
							switch (element2) {
										case HelpElement.Air:
												type = GolemType.Air;
												break;
										case HelpElement.Darkness:
												type = GolemType.Mist;
												break;
										case HelpElement.Earth:
												type = GolemType.Sand;
												break;
										case HelpElement.Fire:
												type = GolemType.Smoke;
												break;
										case HelpElement.Water:
												type = GolemType.Ice;
												break;
								}
						break;
						case HelpElement.Darkness:
						switch (element2) {
								case HelpElement.Air:
										type = GolemType.Mist;
										break;
								case HelpElement.Darkness:
										type = GolemType.Darkness;
										break;
								case HelpElement.Earth:
										type = GolemType.Obsidian;
										break;
								case HelpElement.Fire:
										type = GolemType.Plasma;
										break;
								case HelpElement.Water:
										type = GolemType.Mud;
										break;
								}
						break;
						case HelpElement.Earth:
						switch (element2) {
								case HelpElement.Air:
										type = GolemType.Sand;
										break;
								case HelpElement.Darkness:
										type = GolemType.Obsidian;
										break;
								case HelpElement.Earth:
										type = GolemType.Earth;
										break;
								case HelpElement.Fire:
										type = GolemType.Lava;
										break;
								case HelpElement.Water:
										type = GolemType.Nature;
										break;
								}
						break;
						case HelpElement.Fire:
						switch (element2) {
								case HelpElement.Air:
										type = GolemType.Smoke;
										break;
								case HelpElement.Darkness:
										type = GolemType.Plasma;
										break;
								case HelpElement.Earth:
										type = GolemType.Lava;
										break;
								case HelpElement.Fire:
										type = GolemType.Fire;
										break;
								case HelpElement.Water:
										type = GolemType.Steam;
										break;
								}
						break;
						case HelpElement.Water:
						switch (element2) {
								case HelpElement.Air:
										type = GolemType.Ice;
										break;
								case HelpElement.Darkness:
										type = GolemType.Mud;
										break;
								case HelpElement.Earth:
										type = GolemType.Nature;
										break;
								case HelpElement.Fire:
										type = GolemType.Steam;
										break;
								case HelpElement.Water:
										type = GolemType.Water;
										break;
								}
						break;
				}
		}

		return type;
	}

	//Returns the basic golem types for a specific GolemType.
	public static GolemType[] GetBasicGolemTypes(GolemType golemType)
	{
		// Undoes the pairing in GetGolemTypeFromHelpElements and GetGolemType. Combined worlds
		// list their two base types in the fixed order Air, Darkness, Earth, Fire, Water, and
		// every other type returns itself alone.
		switch (golemType)
		{
				case GolemType.Crystal:
						return new GolemType[]{GolemType.Crystal};
				case GolemType.Air:
						return new GolemType[]{GolemType.Air};
				case GolemType.Fire:
						return new GolemType[]{GolemType.Fire};
				case GolemType.Earth:
						return new GolemType[]{GolemType.Earth};
				case GolemType.Darkness:
						return new GolemType[]{GolemType.Darkness};
				case GolemType.Water:
						return new GolemType[]{GolemType.Water};
				case GolemType.Mist:
						return new GolemType[]{GolemType.Air, GolemType.Darkness};
				case GolemType.Sand:
						return new GolemType[]{GolemType.Air, GolemType.Earth};
				case GolemType.Smoke:
						return new GolemType[]{GolemType.Air, GolemType.Fire};
				case GolemType.Ice:
						return new GolemType[]{GolemType.Air, GolemType.Water};
				case GolemType.Obsidian:
						return new GolemType[]{GolemType.Darkness, GolemType.Earth};
				case GolemType.Plasma:
						return new GolemType[]{GolemType.Darkness, GolemType.Fire};
				case GolemType.Mud:
						return new GolemType[]{GolemType.Darkness, GolemType.Water};
				case GolemType.Lava:
						return new GolemType[]{GolemType.Earth, GolemType.Fire};
				case GolemType.Nature:
						return new GolemType[]{GolemType.Earth, GolemType.Water};
				case GolemType.Steam:
						return new GolemType[]{GolemType.Fire, GolemType.Water};
				case GolemType.Planet:
						return new GolemType[]{GolemType.Planet};
				// Any unlisted type falls back to a single Crystal entry, so callers always get an
				// array with at least one element.
				default:
						return new GolemType[]{GolemType.Crystal};
		}
	}

	//Returns the GolemType for two specific Element.
	public static GolemType GetGolemType(Element element, Element element2)
	{
		GolemType type = new GolemType ();
		int typeInt = new int ();
		// Here Element.Crystal as the second element plays the role that HelpElement.None plays in
		// GetGolemTypeFromHelpElements: the first element is cast by its integer value, with
		// Planet set by name.
		if (element2 == Element.Crystal) {
			typeInt = (int)element;
			type=(GolemType)typeInt;
			if(element == Element.Planet) type = GolemType.Planet;
		} else {
			// With Crystal first and some other element second, that second element is cast
			// instead. For example, (Crystal, Water) gives the GolemType numbered like
			// Element.Water. Crystal has no case in the switch below, so this result stands.
			if (element == Element.Crystal)
			{
				typeInt = (int)element2;
				type=(GolemType)typeInt;
			}
			// Same symmetric pair table as GetGolemTypeFromHelpElements. For example, (Earth,
			// Fire) and (Fire, Earth) both give Lava.
			switch (element) {
				case Element.Air:
						switch (element2) {
								case Element.Air:
										type = GolemType.Air;
										break;
								case Element.Darkness:
										type = GolemType.Mist;
										break;
								case Element.Earth:
										type = GolemType.Sand;
										break;
								case Element.Fire:
										type = GolemType.Smoke;
										break;
								case Element.Water:
										type = GolemType.Ice;
										break;
								}
						break;
				case Element.Darkness:
						switch (element2) {
								case Element.Air:
										type = GolemType.Mist;
										break;
								case Element.Darkness:
										type = GolemType.Darkness;
										break;
								case Element.Earth:
										type = GolemType.Obsidian;
										break;
								case Element.Fire:
										type = GolemType.Plasma;
										break;
								case Element.Water:
										type = GolemType.Mud;
										break;
								}
						break;
				case Element.Earth:
						switch (element2) {
								case Element.Air:
										type = GolemType.Sand;
										break;
								case Element.Darkness:
										type = GolemType.Obsidian;
										break;
								case Element.Earth:
										type = GolemType.Earth;
										break;
								case Element.Fire:
										type = GolemType.Lava;
										break;
								case Element.Water:
										type = GolemType.Nature;
										break;
								}
						break;
				case Element.Fire:
						switch (element2) {
								case Element.Air:
										type = GolemType.Smoke;
										break;
								case Element.Darkness:
										type = GolemType.Plasma;
										break;
								case Element.Earth:
										type = GolemType.Lava;
										break;
								case Element.Fire:
										type = GolemType.Fire;
										break;
								case Element.Water:
										type = GolemType.Steam;
										break;
								}
						break;
				case Element.Water:
						switch (element2) {
								case Element.Air:
										type = GolemType.Ice;
										break;
								case Element.Darkness:
										type = GolemType.Mud;
										break;
								case Element.Earth:
										type = GolemType.Nature;
										break;
								case Element.Fire:
										type = GolemType.Steam;
										break;
								case Element.Water:
										type = GolemType.Water;
										break;
								}
						break;
				}
		}

		return type;
	}

	//Returns the name of a type.
	public static string GetGolemName(GolemType type)
	{
		// Localized golem title by key. Planet uses the "racuna" key, and any type without a case
		// returns an empty string rather than null.
		string name = string.Empty;
		switch (type) {
		case GolemType.Crystal:
			name = TextManager.GetText("golem_crystal_title");
				break;
		case GolemType.Earth:
			name = TextManager.GetText("golem_earth_title");
				break;
		case GolemType.Water:
			name = TextManager.GetText("golem_water_title");
				break;
		case GolemType.Air:
			name = TextManager.GetText("golem_air_title");
				break;
		case GolemType.Fire:
			name = TextManager.GetText("golem_fire_title");
				break;
		case GolemType.Darkness:
			name = TextManager.GetText("golem_darkness_title");
				break;
		case GolemType.Nature:
			name = TextManager.GetText("golem_nature_title");
				break;
		case GolemType.Mud:
			name = TextManager.GetText("golem_mud_title");
				break;
		case GolemType.Lava:
			name = TextManager.GetText("golem_lava_title");
				break;
		case GolemType.Ice:
			name = TextManager.GetText("golem_ice_title");
				break;
		case GolemType.Plasma:
			name = TextManager.GetText("golem_plasma_title");
				break;
		case GolemType.Mist:
			name = TextManager.GetText("golem_mist_title");
				break;
		case GolemType.Obsidian:
			name = TextManager.GetText("golem_obsidian_title");
				break;
		case GolemType.Smoke:
			name = TextManager.GetText("golem_smoke_title");
				break;
		case GolemType.Steam:
			name = TextManager.GetText("golem_steam_title");
				break;
		case GolemType.Sand:
			name = TextManager.GetText("golem_sand_title");
				break;
		case GolemType.Planet:
			name = TextManager.GetText("golem_racuna_title");
				break;
		}
		return name;
	}

	//Retruns the description of a GolemType.
	public static string GetGolemDesc(GolemType type)
	{
		// Mirrors GetGolemName with the matching "_desc" keys and the same empty-string result for
		// a type without a case.
		string desc = string.Empty;
		switch (type) {
		case GolemType.Crystal:
			desc = TextManager.GetText("golem_crystal_desc");
				break;
		case GolemType.Earth:
			desc = TextManager.GetText("golem_earth_desc");
				break;
		case GolemType.Water:
			desc = TextManager.GetText("golem_water_desc");
				break;
		case GolemType.Air:
			desc = TextManager.GetText("golem_air_desc");
				break;
		case GolemType.Fire:
			desc = TextManager.GetText("golem_fire_desc");
				break;
		case GolemType.Darkness:
			desc = TextManager.GetText("golem_darkness_desc");
				break;
		case GolemType.Nature:
			desc = TextManager.GetText("golem_nature_desc");
				break;
		case GolemType.Mud:
			desc = TextManager.GetText("golem_mud_desc");
				break;
		case GolemType.Lava:
			desc = TextManager.GetText("golem_lava_desc");
				break;
		case GolemType.Ice:
			desc = TextManager.GetText("golem_ice_desc");
				break;
		case GolemType.Plasma:
			desc = TextManager.GetText("golem_plasma_desc");
				break;
		case GolemType.Mist:
			desc = TextManager.GetText("golem_mist_desc");
				break;
		case GolemType.Obsidian:
			desc = TextManager.GetText("golem_obsidian_desc");
				break;
		case GolemType.Smoke:
			desc = TextManager.GetText("golem_smoke_desc");
				break;
		case GolemType.Steam:
			desc = TextManager.GetText("golem_steam_desc");
				break;
		case GolemType.Sand:
			desc = TextManager.GetText("golem_sand_desc");
				break;
		case GolemType.Planet:
			desc = TextManager.GetText("golem_racuna_desc");
				break;
		}

		return desc;
	}

	//Returns the name of the LoadingScreen for a GolemType
	public static string GetLoadingScreen(GolemType type, int index)
	{
		// Most combined worlds reuse one base world's loading scene, and Planet has its own. Only
		// Nature and Plasma read index, and any type without a case returns an empty string.
		string ret = string.Empty;
		switch (type) {
			case GolemType.Crystal:
				ret = "LoadingScreenCrystal";
						break;
			case GolemType.Earth:
				ret = "LoadingScreenEarth";
						break;
			case GolemType.Water:
				ret = "LoadingScreenWater";
						break;
			case GolemType.Air:
				ret = "LoadingScreenAir";
						break;
			case GolemType.Fire:
				ret = "LoadingScreenFire";
						break;
			case GolemType.Darkness:
				ret = "LoadingScreenDarkness";
						break;
			case GolemType.Nature:
				// For Nature, index 1 picks the Water screen and any other index picks Earth. The
				// Plasma case below does the same with Air for index 1 and Darkness otherwise.
				if (index == 1)
				ret = "LoadingScreenWater"; else
				ret = "LoadingScreenEarth";
				break;
			case GolemType.Mud:
				ret = "LoadingScreenWater";
						break;
			case GolemType.Lava:
				ret = "LoadingScreenFire";
						break;
			case GolemType.Ice:
				ret = "LoadingScreenWater";
						break;
			case GolemType.Plasma:
				if (index == 1)
				ret = "LoadingScreenAir"; else
				ret = "LoadingScreenDarkness";
				break;
			case GolemType.Mist:
				ret = "LoadingScreenDarkness";
						break;
			case GolemType.Obsidian:
				ret = "LoadingScreenEarth";
						break;
			case GolemType.Smoke:
				ret = "LoadingScreenAir";
						break;
			case GolemType.Steam:
				ret = "LoadingScreenFire";
						break;
			case GolemType.Sand:
				ret = "LoadingScreenEarth";
						break;
			case GolemType.Planet:
				ret = "LoadingScreenFinal";
						break;
				
		}
		return ret;

	}

	//Returns the name of the next level to be played.
	//Just convenience.
	public static string GetNextLevelName(GolemType type, int index)
	{
		// Maps a world and a level index to a scene name. The entry at index GetNumberOfLevelOf −
		// 1 is an empty string, and so is any index or type without a case, so an empty result
		// means there is no scene to load.
		string ret = string.Empty;
		switch (type) {
		case GolemType.Crystal:
			switch(index)
			{
			case 0:
				ret = "Crystal1x_Castle_Switch";
				break;
			case 1:
				ret = "Crystal4x_GolemPoker";
				break;
			case 2:
				ret = "Crystal1x_Assault";
				break;
			case 3:
				ret = "Crystal2x_PiramidColums";
				break;
			case 4:
				ret = "Crystal3x_MissionForThree";
				break;
			case 5:
				ret = "Crystal1x_CrystalRush";
				break;
			case 6:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Earth:
			switch(index)
			{
			case 0:
				ret = "Earth_01_ThePilllars";
				break;
			case 1:
				ret = "Earth_02_Fountain";
				break;
			case 2:
				ret = "Earth_LikeARollingStone";
				break;
			case 3:
				ret = "Earth_PiramidPool";
				break;
			case 4:
				ret = "Earthx1_Crystal1x_Palace";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Water:
			switch(index)
			{
			case 0:
				ret = "Water_ToTheTop";
				break;
			case 1:
				ret = "water_flipper";
				break;
			case 2:
				ret = "Water_TwinFountain";
				break;
			case 3:
				ret = "Water_DeepEnd";
				break;
			case 4:
				ret = "Water1x_Crys1x_CastleMadeOfSand";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Air:
			switch(index)
			{
			case 0:
				ret = "Air1x1Rune_ColumnsPlatforms";
				break;
			case 1:
				ret = "Air1x1Rune_Labyrinth";
				break;
			case 2:
				ret = "Air1x1Rune_ColumnsPlatforms_3";
				break;
			case 3:
				ret = "Air_ReverseIt";
				break;
			case 4:
				ret = "Air_AirAttack";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Fire:
			switch(index)
			{
			case 0:
				ret = "Fire3x_WalkAlone";
				break;
			case 1:
				ret = "Fire_TheWizard";
				break;
			case 2:
				ret = "Fire1x_Crys1x_Church";
				break;
			case 3:
				ret = "Fire_FinalTrap";
				break;
			case 4:
				ret = "Fire1x1Rune_BigCastle";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Darkness:
			switch(index)
			{
			case 0:
				ret = "darkness4_try_a_door_violation";
				break;
			case 1:
				ret = "darkness3x3Rune_Prison";
				break;
			case 2:
				ret = "darkness2x1Rune_Castle";
				break;
			case 3:
				ret = "Darkness1x_Crys4x_Escape";
				break;
			case 4:
				ret = "Darkness_DarkTower";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Nature:
			switch(index)
			{
			case 0:
				ret = "Nature_Sokonature";
				break;
			case 1:
				ret = "Nature_YouShallNotPass";
				break;
			case 2:
				ret = "Nature_EarthWater";
				break;
			case 3:
				ret = "Nature_BrokenBridge";
				break;
			case 4:
				ret = "Nature_Final";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Mud:
			switch(index)
			{
			case 0:
				ret = "Mud_BridgeAndGrass";
				break;
			case 1:
				ret = "Mud_CleanMud";
				break;
			case 2:
				ret = "Mud_MayaPool";
				break;
			case 3:
				ret = "Mud_RockAndMud";
				break;
			case 4:
				ret = "Mud_ThePrision";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Lava:
			switch(index)
			{
			case 0:
				ret = "Lava_Rooms";
				break;
			case 1:
				ret = "Lava_SideBySide";
				break;
			case 2:
				ret = "Lava_Nightmare";
				break;
			case 3:
				ret = "Lava_Boxed";
				break;
			case 4:
				ret = "Lava_StrangeAllie";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Ice:
			switch(index)
			{
			case 0:
				ret = "Ice_FreezeThem";
				break;
			case 1:
				ret = "Ice_PathToHeaven";
				break;
			case 2:
				ret = "Ice_SantaBringMe";
				break;
			case 3:
				ret = "Ice_WindHelp";
				break;
			case 4:
				ret = "Ice_skating_in_the_dark_violation";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Plasma:
			switch(index)
			{
			case 0:
				ret = "Plasma_EnergyDoor";
				break;
			case 1:
				ret = "Plasma_Incinerator";
				break;
			case 2:
				ret = "Plasma_TheTrap";
				break;
			case 3:
				ret = "PlasmaSmeltingPlant";
				break;
			case 4:
				ret = "Plasma_Factory";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Mist:
			switch(index)
			{
			case 0:
				ret = "Mist_Bridge";
				break;
			case 1:
				ret = "Mist_SecondFloor";
				break;
			case 2:
				ret = "mist_mirrow";
				break;
			case 3:
				ret = "Mist_Temple";
				break;
			case 4:
				ret = "Mist_MisticTower";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Obsidian:
			switch(index)
			{
			case 0:
				ret = "Obsidian_PacGolem";
				break;
			case 1:
				ret = "Obsidian_Portals";
				break;
			case 2:
				ret = "Obsidian_FortressRuins";
				break;
			case 3:
				ret = "Obsidian_BungeeBlock";
				break;
			case 4:
				ret = "Obsidian_Final";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Smoke:
			switch(index)
			{
			case 0:
				ret = "Smoke_FireEscape";
				break;
			case 1:
				ret = "Smoke_trains";
				break;
			case 2:
				ret = "Smoke_DieHard";
				break;
			case 3:
				ret = "Smoke_Stairs";
				break;
			case 4:
				ret = "Smoke_Final";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Steam:
			switch(index)
			{
			case 0:
				ret = "Steam_ThroughTHeHole";
				break;
			case 1:
				ret = "Steam_Pool";
				break;
			case 2:
				ret = "Steam_GolemFarm";
				break;
			case 3:
				ret = "Steam_TheCage";
				break;
			case 4:
				ret = "SteamThreeFusion";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Sand:
			switch(index)
			{
			case 0:
				ret = "Sand_GoldenPalace";
				break;
			case 1:
				ret = "sand_the_golden_child_violation";
				break;
			case 2:
				ret = "sand_TheRing";
				break;
			case 3:
				ret = "sand_SunTemple";
				break;
			case 4:
				ret = "Sand_Sokoban";
				break;
			case 5:
				ret = string.Empty;
				break;
			}
				break;
		case GolemType.Planet:
			switch(index)
			{
			case 0:
				ret = "Final_Sokoban";
				break;
			case 1:
				ret = "Final_Final";
				break;
			case 2:
				ret = string.Empty;
				break;
			}
				break;
		}
		return ret;
	}
}
