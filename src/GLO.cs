/*
 * Holds game-wide values as public static fields, readable from anywhere and reassignable at
 * runtime because none is const or readonly. Besides tuning numbers and identifier sets, it tracks
 * real time and a small frame counter through Update, which runs only while a GLO component sits
 * in an active scene. GHPlatform reads apiEndpoint for all score traffic.
 */
using UnityEngine;

public class GLO : MonoBehaviour {

	public static bool GAME_FULL = true;

	public static string gameOverLevel = "GameOver";

	public static int NUM_OPPONENTS = 12;

	public static string gameSaveName = "savegame_";

	public static string GAME_TITLE = "Beast Boxing Turbo";

	public static string VERSION = "1.1.1";

	public static string DISTRIBUTION_CHANNEL = "Desura";

	public static float timenow = 0.0f;


	public static int count = 0;

	public static Vector2 designResolution = new Vector2 (480, 320);

	public static float basePitch = 1.0F;

	public void Update()
	{
		// Uses real time since startup, so it keeps advancing when Time.timeScale is lowered or
		// zero.
		timenow = Time.realtimeSinceStartup;

		count++;

		// Wraps after 10, so readers after each Update see 1, 2, ... 10, 0, and the cycle repeats
		// every 11 frames.
		if (count>10)
		{
			count = 0;
		}



	}

	/// <summary>
	/// Attack codes run 0 to 10, and the dodge, block and idle codes start at 12; no constant here
	/// uses 11.
	/// </summary>
	public static int ATTACK_NONE = 0;
	public static int ATTACK_JAB = 1;
	public static int ATTACK_HOOK = 2;
	public static int ATTACK_UPPERCUT = 3;
	public static int ATTACK_SPECIAL = 4;
	public static int ATTACK_JAB_LEFT = 5;
	public static int ATTACK_JAB_RIGHT = 6;
	public static int ATTACK_UPPERCUT_LEFT = 7;
	public static int ATTACK_UPPERCUT_RIGHT = 8;
	public static int ATTACK_HOOK_LEFT = 9;
	public static int ATTACK_HOOK_RIGHT = 10;
    public static int DODGE_LEFT = 12;
    public static int DODGE_RIGHT = 13;
    public static int BLOCK = 14;
    public static int IDLE = 15;

	public static int SIDE_LEFT = 1;
	public static int SIDE_RIGHT = 2;
	public static int SIDE_NONE = 3;

	/// <summary>
	/// Powerup codes skip 1 and 2.
	/// </summary>
	public static int POWERUP_NONE = 0;
	public static int POWERUP_SLOWMO = 3;
	public static int POWERUP_DEFENSE = 4;
	public static int POWERUP_STAMINA = 5;

	public static float ENDLESS_MODE_MAX_HEALTH = 75;
	public static float ENDLESS_MODE_ENEMY_HEALTH = 100;
	public static float ENDLESS_MODE_HEALTH_BONUS = 0.25f;
	public static float ENDLESS_COINS_FOR_TURKEY = 25.0f;

	/// <summary>
	/// Level names live in one place, so a change here reaches every reader of the field.
	/// </summary>
	public static string splashLevel = "Splash-Movie";
	public static string fightLevel = "FightStage-Dynamic";
	public static string mainMenuLevel = "MainMenu";
	public static string characterLevel = "CharacterCustomizer";
	public static string tutorialLevel = "TutorialStage-Dynamic";
	public static string loaderLevel = "SceneLoader";
	public static string sceneSelectLevel = "SceneSelect";
	public static string introLevel = "Intro-NGUI";
	public static string creditsLevel = "Credits";
	public static string coachTipLevel = "Intermission-CoachTip";
	public static string instructionsLevel = "IntroInstructions";
	public static string achievementsLevel = "Achievements";
	public static string rematchesLevel = "Rematches";
	public static string challengeLevel = "ChallengesIntro";
	public static string challengeOverLevel = "ChallengesEndlessGameOver";



	/// <summary>
	/// Most action values drop the Action suffix of their field name, while counterAction and
	/// counterDefenseAction keep it in their values.
	/// </summary>
	public static string cueAction = "cue";
	public static string idleAction = "idle";
	public static string jabAction = "jab";
	public static string hookAction = "hook";
	public static string blockAction = "block";
	public static string blockSideAction = "blockSide";
	public static string blockSideReturnAction ="blockSideReturn";
	public static string blockReturnAction = "blockReturn";
    public static string specialAction = "special";
	public static string uppercutAction = "uppercut";
	public static string dizzyAction = "dizzy";
	public static string gotHitAction = "gotHit";
	public static string knockedDownAction = "knockedDown";
	public static string getUpAction = "getUp";
	public static string defenseAction = "defense";
	public static string dodgeAction = "dodge";
	public static string comboAction = "combo";
	public static string blockIdleAction = "blockIdle";
	public static string blockShockAction = "blockShock";
	public static string counterAction = "counterAction";
	public static string counterDefenseAction = "counterDefenseAction";
    /// <summary>
    /// Six multipliers rising from 0.05 to 1.0, so valid indexes are 0 to 5.
    /// </summary>
    public static float[] interestMultiplier = {0.05f, 0.20f, 0.40f, 0.60f, 0.80f, 1.0f};

    public static bool crossFadeQueuedSpeedBug = true;


	public static int NUM_BONUS_OPPONENTS = 0;
	public static int BUSH_LEAGUE_FINAL = 2;
	public static int PRO_LEAGUE_FINAL = 5;
	/// <summary>
	/// Equals NUM_OPPONENTS minus one.
	/// </summary>
	public static int ULTRA_LEAGUE_FINAL = 11;

	/// <summary>
	/// Base address for GHPlatform's score requests: form posts go to it as it stands, and loads
	/// append ?type= with the escaped board.
	/// </summary>
	public static string apiEndpoint = "https://api.boxing-scores.example/bbapi/";
    
}
