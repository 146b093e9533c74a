/*
 * Keeps integer counters for the current fight, for both player and enemy, plus career totals for
 * the player, each as an array indexed by the static constants. Counts are added during a fight
 * through PlayerIncrement and EnemyIncrement. CommitFightToCareer then folds the player's fight
 * counts into the career totals and saves them. Save and LoadStats store all three arrays for one
 * profile slot in a hashtable file, and GetComputedStat derives win and accuracy ratios from them.
 * Awake allocates the arrays, so it must run before any other member is used.
 */
using UnityEngine;
using System.Collections;

public class Stats : MonoBehaviour {

	// Indices to the stats 
  public static int STAT_VERSION = 1;
  /// <summary>
  /// Values 1..16 index the three arrays and displayNames, so each must stay below numStatsTracked.
  /// </summary>
  public static int ATTACK_BLOCKED = 1;
	public static int ATTACK_DODGED = 2;
	public static int JABS_THROWN = 3;
	public static int JABS_HIT = 4;
	public static int HOOKS_THROWN = 5;
  public static int HOOKS_HIT = 6;
  public static int UPPERCUTS_THROWN = 7;
  public static int UPPERCUTS_HIT = 8;
  public static int RECORD_WINS_TKO = 9;
  public static int RECORD_WINS_KO = 10;
	public static int RECORD_LOSSES_TKO = 11;
	public static int RECORD_LOSSES_KO = 12;
	public static int RECORD_DRAWS = 13;
	public static int RECORD_MATCHES = 14;
	public static int SPECIAL_THROWN = 15;
	public static int SPECIAL_HIT = 16;

	/// <summary>
	/// These values from 100 up are not array indices. Only GetComputedStat accepts them, and it
	/// matches them by literal case labels, so a change here needs the same change in its switch.
	/// </summary>
	public static int RECORD_WIN_PERCENT=100;
	public static int MATCH_ACCURACY=101;
	public static int CAREER_ACCURACY=102;
	
	// Tracked Values
	private int [] playerFightStats;
	private int [] enemyFightStats;
	private int [] careerStats;

	/// <summary>
	/// Entry i labels stat index i. The empty first entry pads index 0 so the names line up with
	/// the constants.
	/// </summary>
	private string [] displayNames = {
	  "",
	  "Attacks Blocked", 
	  "Attacks Dodged",	  
	  "Jabs Thrown", 
	  "Jabs Landed", 
	  "Hooks Thrown", 
	  "Hooks Landed", 
	  "Uppercuts Thrown", 
	  "Uppercuts Landed",
	  "Wins by TKO",
	  "Wins by KO",
	  "Losses by TKO",
	  "Losses by KO",
	  "Draws", 
	  "Matches Fought", 
	  "Special Attacks Thrown", 
	  "Special Attacks Hit"};

 	/// <summary>
 	/// Array length for every tracked array. Index 0 is never set by the loops and holds no stat,
 	/// so the valid indices are 1..16.
 	/// </summary>
 	private int numStatsTracked = 17;
  /// <summary>
  /// The full path is the documents path, then this prefix, then the slot and ".ht", so slot 2
  /// gives "playerstats_2.ht".
  /// </summary>
  private static string statsFilename = "playerstats_";

	void Awake() {
	  playerFightStats = new int[numStatsTracked];
	  enemyFightStats = new int[numStatsTracked];
	  careerStats = new int[numStatsTracked];
	}

	/// <summary>
	/// The index is used directly with no range check, so it must be one of the 1..16 constants.
	/// </summary>
	public void PlayerIncrement(int index, int amount) {
	  playerFightStats[index] += amount;
	}

  public void EnemyIncrement(int index, int amount) {
	  enemyFightStats[index] += amount;
	}

	/// <summary>
	/// Only the player's counts enter the career totals; the enemy's stay per fight. outcome is
	/// used as an index, so passing RECORD_WINS_KO adds one KO win. The fight arrays are not reset
	/// here; ClearFightStats does that.
	/// </summary>
	public void CommitFightToCareer(int outcome) {
	  for (int i=0 ;i < numStatsTracked ; ++i) {
	    careerStats[i] += playerFightStats[i];
	  }

	  careerStats [outcome]++;
	  careerStats[RECORD_MATCHES]++;
	    
	  Save(PlayerProfile.profileIndex);
	}

	public int GetCareerStat(int index) {
	  // Only indices of 17 or more are caught here, which logs an error and returns 0 instead of
	  // indexing.
	  if (index >= numStatsTracked) {
	    Debug.Log ("ERROR! Invalid stat requested");
      return 0;
	  }

	  return careerStats[index];
	}

  public int GetPlayerStat(int index) {
	    if (index >= numStatsTracked) {
	    Debug.Log ("ERROR! Invalid stat requested");
      return 0;
	  }

	  return playerFightStats[index];
	}

  public int GetEnemyStat(int index) {
	    if (index >= numStatsTracked) {
	    Debug.Log ("ERROR! Invalid stat requested");
      return 0;
	  }

	  return enemyFightStats[index];
	}

	/// <summary>
	/// Builds a single log string. Both loops start at 1 to skip the padding slot.
	/// </summary>
	public void DumpStats() {
	  string stats = "=== Player Stats ===\n";
	  for (int i= 1; i < numStatsTracked; ++i) {
	    stats = stats + " [" + displayNames[i] + "= " + GetPlayerStat (i) + "],\n";
	  }
	  stats = stats + " === Career Stats === \n";
	 
	  for (int i= 1; i < numStatsTracked; ++i) {
	    stats = stats + " [" + displayNames[i] + "= " + GetCareerStat (i) + "],\n";
	  }
	  
	  Debug.Log (stats);
	}
	
	
	public int FindPositiveStat() {
	    return 0;	  
	}

	/// <summary>
	/// Returns a fraction, not a percent. With 3 TKO wins and 2 KO wins in 10 matches,
	/// RECORD_WIN_PERCENT gives 0.5. Any other index returns 0.
	/// </summary>
	public float GetComputedStat(int index) {
	  float result = 0f;
	  float attempted = 0f;
	  float success = 0f;
	  switch (index) {
	  case 100: // RECORD_WIN_PERCENT
	    if (careerStats[RECORD_MATCHES] != 0) {
	      result = (float)(careerStats [RECORD_WINS_TKO] + careerStats [RECORD_WINS_KO]) / careerStats [RECORD_MATCHES];	      
	    }
	    break;

	  case 101: // MATCH_ACCURACY
	    // This check avoids dividing by zero when nothing was thrown. For example, 4 of 10 jabs
	    // and 1 of 2 hooks landed gives 5/12, about 0.417.
	    if (playerFightStats[JABS_THROWN] != 0 || 
	        playerFightStats[HOOKS_THROWN]!= 0 ||
	        playerFightStats[UPPERCUTS_THROWN] !=0 ||
	        playerFightStats[SPECIAL_THROWN]!=0) {
	      success =(playerFightStats[JABS_HIT] + 
		                playerFightStats[HOOKS_HIT] + 
		                playerFightStats[UPPERCUTS_HIT] + 
		                playerFightStats[SPECIAL_HIT]);
	      
	      attempted = (playerFightStats[JABS_THROWN]+ 
		                 playerFightStats[HOOKS_THROWN] + 
		                 playerFightStats[UPPERCUTS_THROWN] + 
		                 playerFightStats[SPECIAL_THROWN]);
	      result = success/attempted;
	    } else {
	      result = 0f;
	    }
	    break;

	  case 102: // CAREER_ACCURACY
	    if (careerStats[JABS_THROWN] != 0 || 
	        careerStats[HOOKS_THROWN]!= 0 ||
	        careerStats[UPPERCUTS_THROWN] !=0 ||
	        careerStats[SPECIAL_THROWN]!=0) {
	      success =(careerStats[JABS_HIT] + 
		                careerStats[HOOKS_HIT] + 
		                careerStats[UPPERCUTS_HIT] + 
		                careerStats[SPECIAL_HIT]);
	      
	      attempted = (careerStats[JABS_THROWN]+ 
		                 careerStats[HOOKS_THROWN] + 
		                 careerStats[UPPERCUTS_THROWN] + 
		                 careerStats[SPECIAL_THROWN]);
	      result = success/attempted;
	    } else {
	      result = 0f;
	    }
	    break;
	  default: 
	    break;
	}
  
	    return result;	  
	}
	
	public void Save(int slot) {
	  
	  Hashtable data = new Hashtable();

	  for (int i=1; i < numStatsTracked; ++i) {
	    // Keys take the form "STAT_PF_S0_3" for slot 0, index 3. Index 0 is not written.
	    data.Add("STAT_PF_S" + slot + "_" + (i),playerFightStats[i]);
	    data.Add("STAT_EF_S" + slot + "_" + (i),enemyFightStats[i]);	    
	    data.Add("STAT_CR_S" + slot + "_" + (i),careerStats[i]);
	  }

	  FileIO.WriteHashtableToFile(FileIO.GetDocumentsPath() + statsFilename + 
	                              slot + ".ht", 
	                              data); 
	}
	
	public void LoadStats(int slot) {
	  Hashtable data;
	  
	  // If the file is missing, an empty table resets every stat to zero.
	  if (FileIO.FileExists(FileIO.GetDocumentsPath() +
	                        statsFilename + 
	                        slot + ".ht") == true) {
	    
	    data = FileIO.ReadFileToHashtable(FileIO.GetDocumentsPath() + 
	                                      statsFilename + 
	                                      slot + ".ht");
	  } else {
	    data = new Hashtable();
	  }

	  for (int i=1; i < numStatsTracked; ++i) {
	    // Only the career key is checked; its presence is taken to mean the matching fight keys
	    // exist too.
	    if (data.Contains("STAT_CR_S" + slot + "_" + i) == true) {
	      careerStats[i] = int.Parse((string)data["STAT_CR_S"+slot+"_" + i]);
	      playerFightStats[i] = int.Parse((string)data["STAT_PF_S"+slot+"_" + i]);
	      enemyFightStats[i] = int.Parse((string)data["STAT_EF_S"+slot+"_" + i]);
	    } else {
	      careerStats[i] = 0;
	      playerFightStats[i] = 0;
	      enemyFightStats[i] = 0;	      
	    }	     
	  }
	}

	public void Clear(int slot) {
	  // Removes only the file; the in-memory arrays keep their values.
	  FileIO.DeleteFile(FileIO.GetDocumentsPath() +
	                        statsFilename + 
	                        slot + ".ht"); 
	
	}
	
	/// <summary>
	/// Zeroes only the fight arrays, then saves, so the file keeps the career totals.
	/// </summary>
	public void ClearFightStats(int slot) {                  
	  for (int i=1; i < numStatsTracked; ++i) {
	    playerFightStats[i] =0;
	    enemyFightStats[i]= 0;	    
	  }

	  Save(slot);

	  
	}
}
