/*
 * Holds the active save profile's progress, upgrade levels, money, owned specials and per-opponent
 * interest as static state shared by the whole game. Most mutating methods change one or more
 * fields and then call SaveActiveProfile. That writes every field into a Hashtable file for
 * profileIndex and then calls LoadProfile, so the statics are replaced by what was read back from
 * disk. LoadProfile fills each field from its key or a default, and clears profileIndex to 0 when
 * the file is missing or empty. Several methods treat index 0 as "no profile" and log or fall
 * back. SetAchievementManager must run before any method that unlocks achievements.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayerProfile : MonoBehaviour 
{
	/// <summary>
	/// 0 means no profile is loaded; LoadProfile sets it on a missing or empty file, and the
	/// guarded methods below return early or return defaults when they see it.
	/// </summary>
	public static int profileIndex = 0; 
	public static string profileName = string.Empty;
	
	public static int currentMatch = 0; 

	public static Difficulty difficulty = Difficulty.Easy;
	
	/// <summary>
	/// strength through damageModifier are caches: each is overwritten by its GetActiveProfile
	/// getter from SkillData, so until a getter runs they hold these starting values.
	/// </summary>
	public static float strength = 1.0f;
	public static float hitPoints = 100.0f; 
	public static float speed = 1.0f;  
	public static float blockDefense = 0.75f; 
	public static float energy = 100.0f;
	public static float damageModifier = 0.5f; 
	
	public static float defaultStrength = 1.0f;
	public static float defaultSpeed = 1.0f;  
	public static float defaultHitPoints = 100.0f; 
	public static float defaultBlockDefense = 0.75f; 
	public static float defaultEnergy = 100.0f;
	
	public static int highestMatch = 0; 
	public static int playthroughs = 0;
	public static int money = 0; 
	/// <summary>
	/// Written as the starting Money by CreateProfile.
	/// </summary>
	private static int defaultMoney = 0;
	
	public static Special activeSpecial = Special.None;
	public static Special[] specials = new Special[0];
	/// <summary>
	/// Sized NUM_OPPONENTS + NUM_BONUS_OPPONENTS and filled by LoadProfile; stays null until the
	/// first load, while SaveProfile and DebugProfile index into it.
	/// </summary>
	private static int[] matchInterest = null;
		
	/// <summary>
	/// Fallback and starting interest per opponent; RematchPurseData.GetValue pays the full table
	/// value at 5 and a fraction at lower levels.
	/// </summary>
	private static int defaultInterest = 5; 

	public static int strengthLevel = 0; 

	public static int healthLevel = 0; 
	public static int defenseLevel = 0;
	public static int blockDefenseLevel = 0;
	public static int energyLevel = 0;
	public static int speedLevel = 0; 
	
	public static int moneySpent = 0;
	
	public static int gameWon = 0; 

	/// <summary>
	/// Unlocking methods call this directly, so it has to be assigned through SetAchievementManager
	/// first.
	/// </summary>
	public static AchievementManager achievementManager;

	// ---------------------------------
	// --------- INTIALIZATION ---------
	// ---------------------------------
	
	public static int skillLevel
	{
		get
		{
			// Sum of the six upgrade levels; for example strength 2, speed 1, health 3 and energy
			// 1 with the rest at 0 gives 7.
			return strengthLevel + speedLevel + healthLevel + defenseLevel + blockDefenseLevel + energyLevel; 
		}
	}
	
	public static void SetAchievementManager(AchievementManager aMgr)
	{
		achievementManager = aMgr; 
	}
	
	// ---------------------------------
	// ------------ HELPERS ------------
	// ---------------------------------
	
	public static bool ActivePlayerOwnsSpecial(Special special)
	{
		// A null array and an empty one both report false; otherwise a linear scan for an equal
		// value.
		if (specials == null) return false; 
		
		foreach (Special s in specials)
		{
			if (s == special) 
				return true; 
		}
		
		return false; 		
	}
	
	
	// ---------------------------------
	// --------- STORY CONTROL ---------
	// ---------------------------------
	
	public static void AdvanceActiveProfileToNewGamePlus()
	{
		// Story progress, specials and the won flag reset, while upgrade levels, money, difficulty
		// and interest carry into the next playthrough.
		currentMatch = 0; 
		highestMatch = 0;
			
		playthroughs++;
		activeSpecial = Special.None; 
		specials = new Special[0];
		gameWon = 0;
	        // Saving reloads the profile from disk, and analytics then records the already
	        // incremented count, e.g. 1 after the first completion.
	        SaveActiveProfile();       
	        AnalyticsWrapper.instance.RecordEvent("AdvancedToNG+", string.Empty, playthroughs);
        }

        /// <summary>
        /// Same reset as the NG+ path, but playthroughs returns to 0 and difficulty becomes
        /// Difficulty.Hard, so a later win requests GameWonEasy again.
        /// </summary>
        public static void RestartInNormalDifficulty()
        {
                currentMatch = 0; 
		highestMatch = 0;
                difficulty = Difficulty.Hard;
	    
		playthroughs = 0;
		activeSpecial = Special.None; 
		specials = new Special[0];
		gameWon = 0; 
	        SaveActiveProfile();    
	        AnalyticsWrapper.instance.RecordEvent("RestartedInNormal", string.Empty, playthroughs);   
        }
	
	public static void AdvanceActiveProfileCurrentMatchFrom(int fromMatch)
	{
		// Requested on every call, so the first finished match earns it and later calls repeat the
		// request.
		achievementManager.UnlockAchievement((int)Achievement.BoxingDebut);

		// Achievements:
		// Bush League Champion
		// Pro League Champion
		if (fromMatch == GLO.BUSH_LEAGUE_FINAL)
		{
			achievementManager.UnlockAchievement((int)Achievement.BushLeague);
		}
		else if (fromMatch == GLO.PRO_LEAGUE_FINAL)
		{
			achievementManager.UnlockAchievement((int)Achievement.ProLeague);
		}
		else if (fromMatch == GLO.ULTRA_LEAGUE_FINAL)
		{
			// They won the game!!!!
			achievementManager.UnlockAchievement((int)Achievement.UltraLeague); 
			// This saves the profile before the advance below, which saves again when it applies.
			SetActiveProfileGameWon(1);
		}
		
		// Advances only while fromMatch is below GLO.NUM_OPPONENTS. For example, fromMatch 3 gives
		// currentMatch 4 and highestMatch 4. highestMatch only rises, so a replayed earlier match
		// keeps the progress.
		if (fromMatch < GLO.NUM_OPPONENTS)
		{
			Debug.Log("Advancing current match");
			
			currentMatch = fromMatch + 1;
			highestMatch = Mathf.Max(highestMatch, currentMatch); 
			
			// Write data to disk
			SaveActiveProfile(); 
		}
		else
		{
			Debug.Log("NOT advancing current match, player has played all opponents");
		}

	}
	
	public static void RevertActiveProfileCurrentMatch()
	{
		// Steps back one match without touching highestMatch, then saves.
		currentMatch--;
		SaveActiveProfile();
	}
	
	/// <summary>
	/// Returns the stored value only for a loaded profile in the full game with match inside the
	/// array; every other case gives defaultInterest, e.g. match 12 against a 10-entry array
	/// returns 5.
	/// </summary>
	public static int GetActiveProfileMatchInterest(int match)
	{
		if (profileIndex == 0)
		{
			Debug.LogWarning("GetActiveProfileMatchInterest: No active profile selected, returning default"); 
			return defaultInterest; 
		}

		if (GLO.GAME_FULL)
		{
	
			if (matchInterest != null && match < matchInterest.Length)
				return matchInterest[match];
			
			Debug.Log("GetActiveProfileMatchInterest - matchInterest does not exist for index " + match);
			return defaultInterest;
		}
		
		return defaultInterest;
	}
	
	/// <summary>
	/// Each getter below recomputes its cache from SkillData at the current level, so a level
	/// change shows on the next call; damageModifier comes from the Defense skill type.
	/// </summary>
	public static float GetActiveProfileStrength() 
	{	
		strength = SkillData.instance.GetValue(SkillData.SkillType.Strength, strengthLevel);
		return strength; 
	}
	
	public static float GetActiveProfileSpeed()
	{
                speed = SkillData.instance.GetValue(SkillData.SkillType.Speed, speedLevel);
		return speed;
	}
	
	public static float GetActiveProfileHitPoints()
	{
		hitPoints = SkillData.instance.GetValue(SkillData.SkillType.Health, healthLevel);
		return hitPoints;
	}
	
	public static float GetActiveProfileDamageModifier()
	{
		damageModifier = SkillData.instance.GetValue(SkillData.SkillType.Defense, defenseLevel);
		return damageModifier;
	}
	
	public static float GetActiveProfileBlockDefense()
	{
		blockDefense = SkillData.instance.GetValue(SkillData.SkillType.BlockDefense, blockDefenseLevel);
		return blockDefense;
	}
	
	public static float GetActiveProfileEnergy()
	{
		energy = SkillData.instance.GetValue(SkillData.SkillType.Energy, energyLevel); 
		return energy;
	}
	
	public static void ReduceActiveProfileInterestLevel(int level)
	{
		if (profileIndex == 0) 
		{
			Debug.LogError("ProfileIndex not set!");
			return; 
		}
		
		// Reduce opponents interest level by 1, to a minimum of zero.
		int newInterestLevel = matchInterest[level] - 1; 
		
		// Give achievement for no more fans
		if (newInterestLevel <= 0)
		{
			// Runs whenever the result reaches zero, including repeat calls on an opponent already
			// at 0, where -1 is clamped back to 0.
			achievementManager.UnlockAchievement((int)Achievement.AnythingElseOn);
			newInterestLevel = 0;
		}
		
		matchInterest[level] = newInterestLevel;
		
		SaveActiveProfile();
	}
	
	public static void AddActiveProfileMoney(int plusAmount)
	{
		// No profileIndex check here, unlike spending; the new total is saved at once.
		money += plusAmount; 
		SaveActiveProfile(); 
	}
	
	public static void SpendActiveProfileMoney(int amount)
	{
		// Without a loaded profile nothing is deducted, counted or saved.
		if (profileIndex == 0) 
		{
			Debug.LogError("ProfileIndex not set!");
			return; 
		}
		
		money -= amount;
		moneySpent += amount;
		
		// Cumulative across sessions since MoneySpent is saved: spends of 400 then 150 reach 550
		// and unlock Baller, and each later spend requests it again.
		if (moneySpent > 500)
		{
			achievementManager.UnlockAchievement((int)Achievement.Baller);
		}
		
		SaveActiveProfile(); 
	}
	
	public static void SaveActiveProfile()
	{
		// Every mutator ends here; the write is followed by a reload, so in-memory fields end up
		// as read back from the file.
		SaveProfile(profileIndex);
	}
	
	public static void AddActiveProfileSpecial(Special special)
	{
		if (profileIndex == 0) 
		{
			Debug.LogError("ProfileIndex not set!");
			return; 
		}
		
		// Make sure we don't have the same one twice.
		if (ActivePlayerOwnsSpecial(special))
			return; 
		
		// Copies into an ArrayList to append, keeping purchase order, which SaveProfile writes as
		// a comma-joined list.
		ArrayList ourSpecials = new ArrayList(specials);
		ourSpecials.Add(special); 
		specials = (Special[])ourSpecials.ToArray(typeof(Special));
		
		SaveActiveProfile();
	}
	
	public static void SetActiveProfileGameWon(int to)
	{
		if (profileIndex == 0) 
		{
			Debug.LogError("ProfileIndex not set!");
			return; 
		}
		
		gameWon = to;
		
		// The tier comes from playthroughs: 0 gives Easy, 1 Normal, 2 or more Hard.
		if( playthroughs == 0)
		{
			achievementManager.UnlockAchievement((int)Achievement.GameWonEasy);
		}
		else if( playthroughs == 1)
		{
			achievementManager.UnlockAchievement((int)Achievement.GameWonNormal);
		}
		else if( playthroughs >= 2)
		{
			achievementManager.UnlockAchievement((int)Achievement.GameWonHard);
		}

                AnalyticsWrapper.instance.RecordEvent("WonGame", "OnPlaythrough", playthroughs);				

		SaveActiveProfile();
	}
	
	// ---------------------------------
	// ------------- I/O ---------------
	// ---------------------------------
	public static void LoadProfile(int index)
	{
		// The file path is the documents path + GLO.gameSaveName + index + ".ht", the same scheme
		// SaveProfile, CreateProfile and DeleteProfile build.
		string path = FileIO.GetDocumentsPath();	

		if (!FileIO.FileExists(path + GLO.gameSaveName + index.ToString() + ".ht"))
		{
			Debug.Log("No file exists for index " + index);
			profileName = string.Empty; 
			// Only the name and index are cleared here; every other static keeps its previous
			// value.
			profileIndex = 0;
			return; 
		}

		Hashtable loadedDict = FileIO.ReadFileToHashtable(path + GLO.gameSaveName + index.ToString() + ".ht");
		
		if (loadedDict.Count == 0)
		{
			Debug.Log("No save data in file " + index);
			profileName = string.Empty; 
			profileIndex = 0;
			return; 	
		}
		
		// Set only once the file proved non-empty; each key below falls back to a default when
		// absent.
		profileIndex = index;  
		
		if (loadedDict.ContainsKey("ProfileName"))
		{
			profileName = loadedDict["ProfileName"] as string; 
		}
		else
		{
			profileName = "Char"; 
		}
		
		if (loadedDict.ContainsKey("CurrentMatch"))
		{
			currentMatch = int.Parse((string)loadedDict["CurrentMatch"]); 
		}
		else
		{
			currentMatch = 0; 
		}
		
		if (loadedDict.ContainsKey("HighestMatch"))
		{
			highestMatch = int.Parse((string)loadedDict["HighestMatch"]); 
		}
		else
		{
			highestMatch = 0; 
		}
		
		if (loadedDict.ContainsKey("Playthroughs"))
		{
			playthroughs = int.Parse((string)loadedDict["Playthroughs"]); 
		}
		else
		{
			playthroughs = 0;
		}
		
		if (loadedDict.ContainsKey("Difficulty"))
		{
			// Enums are saved with the "d" format, i.e. their numeric value, which Enum.Parse
			// accepts as well as names; a missing key falls back to Difficulty.Hard.
			difficulty =  (Difficulty)System.Enum.Parse(typeof(Difficulty), (string)loadedDict["Difficulty"]); 
		}
		else
		{
			difficulty = Difficulty.Hard; 
		}
		
		if (loadedDict.ContainsKey("ActiveSpecial"))
		{
			activeSpecial = (Special)System.Enum.Parse(typeof(Special), (string)loadedDict["ActiveSpecial"]); 
		}
		else
		{
			activeSpecial = Special.None; 
		}
		
		if (loadedDict.ContainsKey("StrengthLevel"))
		{
			strengthLevel = int.Parse((string)loadedDict["StrengthLevel"]); 
		}	
		else
		{
			strengthLevel = 0; 
		}
		
		if (loadedDict.ContainsKey("HealthLevel"))
		{
			healthLevel = int.Parse((string)loadedDict["HealthLevel"]); 
		}	
		else
		{
			healthLevel = 0; 
		}
		
		if (loadedDict.ContainsKey("DefenseLevel"))
		{
			defenseLevel = int.Parse((string)loadedDict["DefenseLevel"]); 
		}	
		else
		{
			defenseLevel = 0; 
		}
		
		if (loadedDict.ContainsKey("SpeedLevel"))
		{
			speedLevel = int.Parse((string)loadedDict["SpeedLevel"]); 
		}	
		else
		{
			speedLevel = 0; 
		}
		
		if (loadedDict.ContainsKey("BlockDefenseLevel"))
		{
			blockDefenseLevel = int.Parse((string)loadedDict["BlockDefenseLevel"]); 
		}	
		else
		{
			blockDefenseLevel = 0; 
		}
		
		if (loadedDict.ContainsKey("EnergyLevel"))
		{
			energyLevel = int.Parse((string)loadedDict["EnergyLevel"]); 
		}	
		else
		{
			energyLevel = 0; 
		}
		
		// Specials
		int i = 0; 
		
		// The empty check matters: splitting an empty string gives one empty entry, which
		// Enum.Parse would reject.
		if (loadedDict.ContainsKey("Powerups") && (string)loadedDict["Powerups"] != string.Empty)
		{
			string[] specialsIn = (loadedDict["Powerups"] as string).Split(new char[] {","[0]});
			specials = new Special[specialsIn.Length];
			
			foreach (string s in specialsIn)
			{
				specials[i] = (Special)System.Enum.Parse(typeof(Special), s); 
				i++; 
			}
		}
		else
		{
			specials = new Special[0];
		}
		
		if (loadedDict.ContainsKey("Money"))
		{
			money = int.Parse((string)loadedDict["Money"]); 
		}	
		else
		{
			money = 0;
		}
		
		if (loadedDict.ContainsKey("MoneySpent"))
		{
			moneySpent = int.Parse((string)loadedDict["MoneySpent"]); 
		}
		else
		{
			moneySpent = 0;
		}
		
		if (loadedDict.ContainsKey("GameWon"))
		{
			gameWon = int.Parse((string)loadedDict["GameWon"]); 
		}
		else
		{
			gameWon = 0;
		}
		
		// Interest
		matchInterest = new int[GLO.NUM_OPPONENTS + GLO.NUM_BONUS_OPPONENTS];
	
		i = 0;
		
		// The array is rebuilt on every load; outside the full game all entries are
		// defaultInterest whatever the file holds.
		for (; i < GLO.NUM_OPPONENTS + GLO.NUM_BONUS_OPPONENTS; i++)
		{
			if (GLO.GAME_FULL)
			{
				if (loadedDict.ContainsKey("Interest_" + i.ToString()))
				{
					matchInterest[i] = int.Parse((string)loadedDict["Interest_" + i.ToString()]); 
				}
				else
				{
					// Initial, default interest. 
					matchInterest[i] = defaultInterest;
				}
			}
			else
			{
				matchInterest[i] = defaultInterest; 
			}
		}
	}
	
	/// <summary>
	/// Logs the in-memory statics, not the file; index only labels the header. Needs matchInterest
	/// from a prior load.
	/// </summary>
	public static void DebugProfile(int index)
	{
		string output = string.Empty;
		
		output += "----------------------\n";
		output += "- Profile " + index  + "\n";
		output += "----------------------\n";
		output += "- Name: " + profileName + "\n";
		output += "- Match: " + currentMatch.ToString() + "\n";
		output += "- Difficulty: " + difficulty.ToString() + "\n";
		output += "- ActiveSpecial: " + activeSpecial.ToString() + "\n";
		output += "- Strength: " + strengthLevel.ToString() + "\n"; 
		output += "- Health: " + healthLevel.ToString() + "\n"; 
		output += "- Defense: " + defenseLevel.ToString() + "\n"; 
		output += "- Speed: " + speedLevel.ToString() + "\n"; 
		
		output += "- Specials: \n";
		for (int i = 0; i < specials.Length; i++)
		{
			output += "-  " + i + " - " + specials[i].ToString() + "\n";
		}
		
		output += "- Money: " + money + "\n";
		output += "- MoneySpent: " + moneySpent + "\n";
		output += "- GameWon: " + gameWon + "\n";
		
		output += "- Match Interest: \n";
		for (int i = 0; i < GLO.NUM_OPPONENTS + GLO.NUM_BONUS_OPPONENTS; i++)
		{
			output += "-  " + i + " - " + matchInterest[i].ToString() + "\n";
		}
		
		Debug.Log("Profile Debug Statement\n" + output);
	}
	
	/// <summary>
	/// Builds one key per field, writes the table, then reloads it. Hashtable.Add throws on a
	/// duplicate key, so each key is added once; matchInterest must already be loaded.
	/// </summary>
	public static void SaveProfile(int index) 
	{
		Hashtable theDict = new Hashtable();
		
		theDict.Add("ProfileName", profileName); 
		
		theDict.Add("CurrentMatch", currentMatch); 
		
		theDict.Add("HighestMatch", highestMatch);
		
		theDict.Add("Playthroughs", playthroughs);
		
		// Stored as the numeric enum value, which LoadProfile parses back.
		theDict.Add("Difficulty", System.Enum.Format(typeof(Difficulty), difficulty, "d").ToString());
		
		theDict.Add("StrengthLevel", strengthLevel);
		
		theDict.Add("ActiveSpecial", System.Enum.Format(typeof(Special), activeSpecial, "d").ToString()); 
		
		theDict.Add("HealthLevel", healthLevel);
		
		theDict.Add("DefenseLevel", defenseLevel);
		
		theDict.Add("SpeedLevel", speedLevel);
		
		theDict.Add("BlockDefenseLevel", blockDefenseLevel);
		
		theDict.Add("EnergyLevel", energyLevel);
		
		if (specials != null)
		{
			// Each special becomes its numeric value, so values 2 and 5 are written as "2,5".
			string[] specialsOut = new string[specials.Length]; 
			for (int i = 0; i < specials.Length; i++)
			{
				specialsOut[i] = System.Enum.Format(typeof(Special), specials[i], "d"); 
			}
			theDict.Add("Powerups", string.Join(",", specialsOut)); 
		}
		else
		{
			theDict.Add("Powerups", string.Empty); 
		}
		
		theDict.Add("Money", money.ToString()); 
		
		theDict.Add("MoneySpent", moneySpent); 
		
		theDict.Add("GameWon", gameWon.ToString()); 
		
		for (int i = 0; i < GLO.NUM_OPPONENTS + GLO.NUM_BONUS_OPPONENTS; i++)
		{
			theDict.Add("Interest_" + i.ToString(), matchInterest[i].ToString());
		}

		if (!GLO.GAME_FULL)
		{
			// Marks saves from the non-full build; LoadProfile does not read this key.
			theDict.Add("LiteVersion", "1"); 
		}
	
		// Write out
		string path = FileIO.GetDocumentsPath();
		
		if (FileIO.WriteHashtableToFile(path + GLO.gameSaveName + index.ToString() + ".ht", theDict))
		{
			// Write Succeeded!
		}
		else
		{
			Debug.LogError("FAILED WRITING savegame " + index.ToString() + " to file " + path + GLO.gameSaveName + index.ToString() + ".ht");
			DebugProfile(index); 
		}
		
		// Reloads even after a failed write; if no readable file exists, LoadProfile leaves
		// profileIndex at 0.
		LoadProfile(index);
	}
	
	/// <summary>
	/// The profileName and difficulty parameters hide the static fields, so only the file gets
	/// them; the statics change when LoadProfile runs at the end.
	/// </summary>
	public static void CreateProfile(int index, string profileName, Difficulty difficulty)  
	{
		Hashtable theDict = new Hashtable();
		
		theDict.Add("ProfileName", profileName); 
		
		theDict.Add("CurrentMatch", "0"); 
		
		theDict.Add("HighestMatch", "0");
		
		theDict.Add("Difficulty", System.Enum.Format(typeof(Difficulty), difficulty, "d").ToString());
		
		theDict.Add("StrengthLevel", "0");
		
		theDict.Add("ActiveSpecial", System.Enum.Format(typeof(Special), Special.None, "d").ToString()); 
		
		theDict.Add("HealthLevel", "0");
		
		theDict.Add("DefenseLevel", "0");
		
		theDict.Add("SpeedLevel", "0");
	
		theDict.Add("BlockDefenseLevel", "0");
	
		theDict.Add("EnergyLevel", "0");
		
		theDict.Add("Playthroughs", "0"); 
		
		theDict.Add("Powerups", string.Empty); 
		
		theDict.Add("Money", defaultMoney.ToString()); 
		
		theDict.Add("MoneySpent", "0"); 
		
		theDict.Add("GameWon", "0"); 
		
		for (int i = 0; i < GLO.NUM_OPPONENTS + GLO.NUM_BONUS_OPPONENTS; i++)
		{
			// Every opponent starts at defaultInterest.
			theDict.Add("Interest_" + i.ToString(), defaultInterest.ToString());
		}

		// Write out
		string path = FileIO.GetDocumentsPath();
		
		if (FileIO.WriteHashtableToFile(path + GLO.gameSaveName + index.ToString() + ".ht", theDict))
		{
			// Write Succeeded!
			Debug.Log("Wrote NEW savegame " + index.ToString() + " to file " + path + GLO.gameSaveName + index.ToString() + ".ht");
		}
		else
		{
			Debug.LogError("FAILED WRITING savegame " + index.ToString() + " to file " + path + GLO.gameSaveName + index.ToString() + ".ht");
			DebugProfile(index);
		}
		
		LoadProfile(index);

	}
	
	/// <summary>
	/// Removes only the file; the static fields, profileIndex included, still hold the deleted
	/// profile until another load.
	/// </summary>
	public static void DeleteProfile(int index)
	{
		string path = FileIO.GetDocumentsPath();
		FileIO.DeleteFile(path + GLO.gameSaveName + index.ToString() + ".ht");
	}
	
	public static void HashForIndex(int index)
	{
	}
}
