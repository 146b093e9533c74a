/*
 * Shows the results screen after an endless-mode run: the last opponent's taunt, the coins earned,
 * the score and whether it beats the stored personal best. Start computes the score from the
 * session's rounds won and damage ratio. It also starts a coroutine that deposits the coins into
 * profile slot 1 while animating the counters. SubmitHighScore registers or renames the player
 * with the leaderboard service through GHAPI, then posts the score and reports the rank. The test
 * flags swap in fixed amounts, or clear the stored token and best score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeResults : MonoBehaviour 
{
	public UILabel lastOpponentLabel;
	public UILabel resultsDetailsLabel;
	public UISprite characterIcon;
	public UILabel newTopScoreLabel;
	public AchievementManager achievementManager;
	public LeaderboardDisplay leaderboardDisplay;
	
	public UIInput nameInput;
	public UILabel scoreLabel;
	public UILabel statusLabel;
	public GameObject activityIndicator;
	public GameObject retryButton;
	
	private int pointsEarned;
	private bool submitting;
	
	public UILabel profileMoney;
	public UILabel tipsValue;
	public AudioClip moneyChingClip;
	public float chingDelay = 0.15f;
	private string user_token;
	
	public bool testScore;
	public bool testNewToken;
	public bool testMoney;

	public int testMoneyAmount = 52;
	public int testScoreAmount = 406;
	
	void Start () 
	{
		// One of these lines is picked at random as the last opponent's remark.
		string[] msgs = new string[] {
			"Better luck next time!",
			"Watch out for that punch, it's a doozy!",
			"MMM... Turkey legs!",
			"Try being more defensive!",
			"In Beasthalla, beast boxes you!",
			"Don't give up!",
			"That was some match, kid. Keep trying!",
			"I haven't had a fight like that in years!",
			"Start training! Make a comeback!"
		};
		
		// endlessModeLastOpponent indexes matchCharacters to get a character key, and that key
		// looks up the display name.
		lastOpponentLabel.text = BeastBoxingInfo.Instance.characterNames[BeastBoxingInfo.Instance.matchCharacters[GameSession.endlessModeLastOpponent]]+" says:\n"+msgs[Random.Range(0,msgs.Length)];

		PlayerProfile.LoadProfile(1);
		int original = PlayerProfile.money;
		profileMoney.text = "$"+original.ToString("D0");
		if(testMoney)
		{
			tipsValue.text = "$"+testMoneyAmount.ToString("D0");
			StartCoroutine(PayIntoProfileMoney(original,testMoneyAmount));
		}
		else
		{
			tipsValue.text = "$"+GameSession.endlessModeCoins.ToString("D0");
			StartCoroutine(PayIntoProfileMoney(original,GameSession.endlessModeCoins));
		}
		
		characterIcon.spriteName = BeastBoxingInfo.Instance.matchCharacters[GameSession.endlessModeLastOpponent];
		
		string resultsDetails = "Rounds Won x 100: "+GameSession.endlessModeRoundsWon.ToString()
			+" \nLast Damage Done %: "+int.Parse((GameSession.endlessModeDamageDone*100.0f).ToString("F0"));
		
		string lastName = PlayerPrefs.GetString("HighScoreName","Anonybeast");
		nameInput.text = lastName;
		
		Debug.Log("Calculating score from "
			+GameSession.endlessModeRoundsWon+" and "
			+GameSession.endlessModeDamageDone);
		
		// The damage ratio becomes whole percent points by rounding through the F0 string, e.g. 3
		// rounds won and damage 0.456 give 300 + 46 = 346.
		pointsEarned = GameSession.endlessModeRoundsWon*100+int.Parse((GameSession.endlessModeDamageDone*100.0f).ToString("F0"));
		
		Debug.Log("PointsEarned: "+pointsEarned);
		// The test score replaces the computed one only after it has been logged.
		if(testScore)
		{
			pointsEarned = testScoreAmount;
		}
		// Clearing both keys makes the run behave like a first play. Any positive score passes the
		// best check below, and the next submission registers a new token.
		if(testNewToken)
		{
			PlayerPrefs.DeleteKey("leaderboard_token");
			PlayerPrefs.DeleteKey("EndlessPersonalBest");
		}
		// A score equal to the best counts as not beating it. Only a strictly higher score is
		// saved as the new best.
		if(pointsEarned<=PlayerPrefs.GetInt("EndlessPersonalBest",0))
		{
			statusLabel.text = "You didn't beat your personal best of "+PlayerPrefs.GetInt("EndlessPersonalBest",0)+". Try again!";
			statusLabel.enabled = true;
			retryButton.AddComponent<ReselectOnInput>();
		}
		else
		{
			statusLabel.text = string.Empty;
			statusLabel.enabled = false;
			newTopScoreLabel.text = "NEW PERSONAL BEST!";
			NGUITools.SetActive(newTopScoreLabel.gameObject,true);
			PlayerPrefs.SetInt("EndlessPersonalBest",pointsEarned);
		}
		StartCoroutine(leaderboardDisplay.RefreshHighScores(LeaderboardTimeFilter.AllTime,false));
		
		resultsDetailsLabel.text = resultsDetails;
		scoreLabel.text = pointsEarned.ToString()+" POINTS";
	}
	
	/// <summary>
	/// After a one-second pause, saves the full new balance to the profile at once. It then counts
	/// the shown balance up and the tips down by moneyVelocity every chingDelay until duration
	/// passes, and ends on the exact totals. With chingDelay 0.15, 52 coins give floor(52/20) = 2
	/// per step over 3 s. For 10 coins the step floors to 0, so it becomes 1 and duration becomes
	/// 1.5 s, one coin per ching.
	/// </summary>
	private IEnumerator PayIntoProfileMoney(int startMoney,int amountToAdd)
	{
		// Zero coins skip both the animation and the save.
		if(amountToAdd==0)
		{
			yield break;
		}
		yield return new WaitForSeconds(1.0f);
		float duration = 3.0f;
		
		// The save happens before the animation, so leaving the scene mid-count keeps the money.
		PlayerProfile.money = startMoney+amountToAdd;
		PlayerProfile.SaveActiveProfile();
		
		int tipAmount = amountToAdd;
		int moneyVelocity = Mathf.FloorToInt(amountToAdd/(duration/chingDelay));
        float startTime = Time.time;
		int curMoney = startMoney;
		
		if(moneyVelocity==0)
		{
			moneyVelocity = 1;
			duration = chingDelay*amountToAdd;
		}
        while (Time.time - startTime < duration) 
		{
			// Steps need not add up to the total, e.g. about 20 steps of 2 reach 40 of 52 before
			// time runs out. The lines after the loop then set the exact amounts.
			curMoney = Mathf.Clamp(curMoney+moneyVelocity,startMoney,startMoney+amountToAdd);
			tipAmount = Mathf.Clamp(tipAmount-moneyVelocity, 0, 65535);
			
			profileMoney.text = "$"+curMoney.ToString("D0");
			tipsValue.text = "$"+tipAmount.ToString("D0");
			NGUITools.PlaySound(moneyChingClip);
			
			yield return new WaitForSeconds(chingDelay);
        }
		tipsValue.text = "Deposited $"+amountToAdd+"!";
		profileMoney.text = "$"+(startMoney+amountToAdd).ToString();
	}
	
	void OnNameChanged () 
	{
	}
	
	/// <summary>
	/// Allows only one run at a time through the submitting flag. Without a stored token it
	/// registers with the typed name and stores the returned token; with one it sends a rename
	/// request. If either call fails, it shows a service-down message and stops. It then posts the
	/// score with the token and version, shows the rank or the top-100 threshold, and refreshes the
	/// board.
	/// </summary>
	public IEnumerator SubmitHighScore()
	{
		if(submitting)
		{
			yield break;
		}
		submitting = true;
		NGUITools.SetActive(activityIndicator,true);
		
		// Make sure we have a user token
		user_token = PlayerPrefs.GetString("leaderboard_token",null);
		// make a register call if we don't already have a token
		if(user_token==null || user_token==string.Empty)
		{
			SortedDictionary<string,string> regArgs = new SortedDictionary<string,string>();
			regArgs["name"] = nameInput.text;
			regArgs["type"] = "reg";
			yield return StartCoroutine(GHAPI.instance.MakeRequest(regArgs));
			
			if(GHAPI.instance.lastError==null)
			{
				user_token = (string)GHAPI.instance.lastResponse["token"];
			}
			else
			{
				statusLabel.text = "Leaderboards service may be down. We'll get it back online ASAP!";
				statusLabel.enabled = true;
				submitting = false;
				NGUITools.SetActive(activityIndicator,false);
				yield break;
			}
			
			// now set our user_token
			PlayerPrefs.SetString("leaderboard_token",user_token);
		}
		else
		{
			SortedDictionary<string,string> regArgs = new SortedDictionary<string,string>();
			regArgs["name"] = nameInput.text;
			regArgs["tok"] = user_token;
			regArgs["type"] = "name";
			yield return StartCoroutine(GHAPI.instance.MakeRequest(regArgs));
			
			if(GHAPI.instance.lastError!=null)
			{
				statusLabel.text = "Leaderboards service may be down. We'll get it back online ASAP!";
				statusLabel.enabled = true;
				submitting = false;
				NGUITools.SetActive(activityIndicator,false);
				yield break;
			}
		}
		// The name is remembered only after the register or rename step has succeeded.
		PlayerPrefs.SetString("HighScoreName",nameInput.text);
		
		SortedDictionary<string,string> args = new SortedDictionary<string,string>();
		args["tok"] = user_token;
		args["score"] = pointsEarned.ToString();
		args["type"] = "endless";
		args["version"] = GLO.VERSION;
		
		yield return StartCoroutine(GHAPI.instance.MakeRequest(args));
		// Now record the score by hitting the submission url
		if(GHAPI.instance.lastError==null && GHAPI.instance.lastResponse!=null)
		{
			string placeString = (string)GHAPI.instance.lastResponse["place"];
			// Places beyond 100 come back as the string 100+, which switches the message to the
			// score threshold instead of a rank.
			if(placeString!="100+")
			{
				statusLabel.text = "CURRENTLY RANKED #"+placeString;
			}
			else
			{
				statusLabel.text = "Beat a score of "+GHAPI.instance.lastResponse["threshold"]+" to rank in the Top 100!";
			}
			statusLabel.enabled = true;
			submitting = false;
			StartCoroutine(leaderboardDisplay.RefreshHighScores(LeaderboardTimeFilter.AllTime,false));
		}
		else
		{
			// On an unknown token, the token and the personal best are both cleared and a fresh
			// run starts, which registers again. The flag is cleared first so the new run is not
			// refused, and the activity indicator is left on for that run to turn off.
			if(GHAPI.instance.lastError == "User token not recognized.")
			{
				// get a new token
				PlayerPrefs.DeleteKey("leaderboard_token");
				PlayerPrefs.DeleteKey("EndlessPersonalBest");
				submitting = false;
				StartCoroutine(SubmitHighScore());
				
				// end the submission coroutine
				yield break;
			}
			else
			{
				Debug.LogWarning("Endless High Score could not be submitted, got "+GHAPI.instance.lastError);
				statusLabel.text = "Error reporting score. ";
				statusLabel.enabled = true;
				submitting = false;
			}
			
		}
		NGUITools.SetActive(activityIndicator,false);
	}
	
	/// <summary>
	/// Resets the same session counters as a fresh endless start, saves the typed name and reloads
	/// the first match through the loader level.
	/// </summary>
	public void RetryPressed()
	{
		GameSession.endlessModePlaythroughs = 0;
		GameSession.endlessModeCoins = 0;
		GameSession.endlessModeRoundsWon = 0;
		GameSession.fightType = GameType.EndlessMode;
		GameSession.endlessModeDamageDone = 0.0f;
		GameSession.endlessModeLastDamage = 0.0f;
		GameSession.endlessModeLastHealth = GLO.ENDLESS_MODE_MAX_HEALTH;
		GameSession.skipLoaderImages = true;

		// query name input for current name
		PlayerPrefs.SetString("HighScoreName",nameInput.text);
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[0];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[0];
		AnalyticsWrapper.instance.RecordEvent("StartedEndless","Retry");
		Application.LoadLevel(GLO.loaderLevel);
	}
	
	/// <summary>
	/// Saves the typed name so the next results screen fills it in.
	/// </summary>
	public void BackPressed()
	{
		PlayerPrefs.SetString("HighScoreName",nameInput.text);
		Application.LoadLevel(GLO.mainMenuLevel);
	}
}
