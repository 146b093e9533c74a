using UnityEngine;

/// <summary>
/// The game's side of Game Center: who is logged in, and the calls AchievementManager makes.
/// Results come back through GameCenterManager's events.
/// </summary>
public class GameCenterIntegration : MonoBehaviour
{
	public bool isLoggedIn
	{
		get { return GameCenterManager.playerId != null; }
	}

	public string playerIdentifier()
	{
		return isLoggedIn ? GameCenterManager.playerId : string.Empty;
	}

	public void getAchievements()
	{
		GameCenterManager.LoadAchievements();
	}

	public void reportAchievement(string identifier, float percentComplete)
	{
		GameCenterManager.ReportAchievement(identifier, percentComplete);
	}

	public void reportScore(int score, string leaderboardId)
	{
		GameCenterManager.ReportScore(score, leaderboardId);
	}
}
