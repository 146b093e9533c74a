/*
 * Runs the endless-mode intro screen and shows the version. On start it makes sure profile slot 1
 * exists, creating a default one when loading leaves profileIndex at 0. Checkbox messages switch
 * the leaderboard time filter and refresh the display. FightPressed resets the endless-mode
 * session counters and loads the loader level with the first stage and opponent.
 */
using UnityEngine;

public class ChallengeIntroNew : MonoBehaviour {
	
	public LeaderboardDisplay leaderboardDisplay;
	public UILabel versionLabel;

	public Difficulty currDifficulty = Difficulty.Hard;
	public LeaderboardTimeFilter leaderboardFilter = LeaderboardTimeFilter.Week;
	// Use this for initialization
	void Start () 
	{
		PlayerProfile.LoadProfile(1);
		// A profileIndex of 0 after loading is taken to mean slot 1 was empty, so a default
		// profile is created and then loaded again.
		if(PlayerProfile.profileIndex==0)
		{
			PlayerProfile.CreateProfile(1, "CHAR", Difficulty.Hard);
			PlayerProfile.LoadProfile(1);
		}
		versionLabel.text = "Version "+GLO.VERSION;
	}

	void OnActivate (string message) {
	}
	
	void OnCheckboxActive(string message) 
	{
		switch(message)
		{
			case "ChangeToDay":
				leaderboardFilter = LeaderboardTimeFilter.Day;
				break;
			case "ChangeToWeek":
				leaderboardFilter = LeaderboardTimeFilter.Week;
				break;
			case "ChangeToAllTime":
				leaderboardFilter = LeaderboardTimeFilter.AllTime;
				break;
		}
		// An unknown message leaves the filter as it was but still triggers a refresh.
		StartCoroutine(leaderboardDisplay.RefreshHighScores(leaderboardFilter,true));
	}
	
	void FightPressed()
	{
		GameSession.endlessModePlaythroughs = 0;
		GameSession.endlessModeCoins = 0;
		GameSession.endlessModeRoundsWon = 0;
		GameSession.fightType = GameType.EndlessMode;
		GameSession.endlessModeDamageDone = 0.0f;
		GameSession.endlessModeLastDamage = 0.0f;
		GameSession.endlessModeLastHealth = GLO.ENDLESS_MODE_MAX_HEALTH;
		GameSession.skipLoaderImages = true;

		// Endless mode always begins from index 0 of both the stage list and the opponent list.
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[0];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[0];
		AnalyticsWrapper.instance.RecordEvent("StartedEndless","Original");
		Application.LoadLevel(GLO.loaderLevel);
	}

}
