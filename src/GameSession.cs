using UnityEngine;

/// <summary>
/// Session state kept in static fields across scene loads: which profile plays, what the next
/// fight is, and how an endless run stands. Nothing here is saved.
/// </summary>
public class GameSession
{
	public static GameType fightType;
	public static string nextOpponentName = string.Empty;
	public static string nextStageName = string.Empty;

	public static int activeProfileIndex = 1;
	public static int currentTutorialIndex = 0;
	public static bool showNewTutorialPopup = false;

	public static int lastMatch = 0;
	public static bool lastMatchWon = false;

	/// <summary>
	/// Read by the scene loader: the intermission loads instead of the fight, and the opponent
	/// cells are skipped, each once.
	/// </summary>
	public static bool autoLoadIntermission = false;
	public static bool skipLoaderImages = false;
	/// <summary>
	/// Read by the credits: scene select when set, else the main menu.
	/// </summary>
	public static bool backToSceneSelectFromCredits = false;

	public static int endlessModeCoins = 0;
	public static int endlessModeRoundsWon = 0;
	public static int endlessModePlaythroughs = 0;
	public static int endlessModeLastOpponent = 0;
	public static float endlessModeDamageDone = 0f;
	public static float endlessModeLastDamage = 0f;
	public static float endlessModeLastHealth = 0f;
}
