// Stand-in for the Game Center plug-in (there is no Game Center here): nobody is logged in until
// a test's own call to LogIn; then scores and achievements are kept in memory and announced
// through the plug-in's events (loaded achievements in the next frame, on the GameCenterManager
// object).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCenterAchievement
{
	public string identifier;
	public bool completed;
	public float percentComplete;
}

public class GameCenterManager : MonoBehaviour
{
	public static event Action playerAuthenticated;
	public static event Action playerLoggedOut;
	public static event Action<string> playerFailedToAuthenticate;
	public static event Action<List<GameCenterAchievement>> achievementsLoaded;
	public static event Action<string> loadAchievementsFailed;
	public static event Action<string> reportScoreFinished;
	public static event Action<string> reportScoreFailed;

	internal static string playerId;
	internal static readonly List<GameCenterAchievement> achievements = new List<GameCenterAchievement>();
	internal static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

	/// <summary>Logs a player in; only tests call it.</summary>
	public static void LogIn(string id)
	{
		playerId = id;
		if (playerAuthenticated != null) playerAuthenticated();
	}

	public static void LogOut()
	{
		playerId = null;
		if (playerLoggedOut != null) playerLoggedOut();
	}

	static bool loadAsked;

	/// <summary>The answer comes in a later frame, as from the service.</summary>
	internal static void LoadAchievements() { loadAsked = true; }

	void Update()
	{
		if (!loadAsked) return;
		loadAsked = false;
		if (playerId == null) { if (loadAchievementsFailed != null) loadAchievementsFailed("not authenticated"); }
		else if (achievementsLoaded != null) achievementsLoaded(new List<GameCenterAchievement>(achievements));
	}

	internal static void ReportAchievement(string id, float percent)
	{
		if (playerId == null) return;
		achievements.RemoveAll(a => a.identifier == id);
		achievements.Add(new GameCenterAchievement { identifier = id, percentComplete = percent, completed = percent >= 100f });
	}

	internal static void ReportScore(long score, string category)
	{
		if (playerId == null) { if (reportScoreFailed != null) reportScoreFailed("not authenticated"); return; }
		scores.Add(new KeyValuePair<string, long>(category, score));
		if (reportScoreFinished != null) reportScoreFinished(category);
	}
}
