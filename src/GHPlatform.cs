/*
 * Serves as Unity's active social platform from a single persistent component. The first instance
 * to wake registers itself as Social.Active and builds the local user, and later copies remove
 * themselves. Authentication answers true at once. Score submission and loading run as coroutines
 * against GLO.apiEndpoint and give their result to the caller's callback only after the web
 * request finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SocialPlatforms;

public class GHPlatform : MonoBehaviour, ISocialPlatform
{

    #region IPlatform Implementation

    void ISocialPlatform.LoadUsers(string[] userIDs, System.Action<IUserProfile[]> callback)
    {
        throw new System.NotImplementedException();                                                                                            // NOT IMPLEMENTED
    }

    void ISocialPlatform.ReportProgress(string achievementID, double progress, System.Action<bool> callback)
    {
        throw new System.NotImplementedException();                                                                                               // NOT IMPLEMENTED
    }

    void ISocialPlatform.LoadAchievementDescriptions(System.Action<IAchievementDescription[]> callback)
    {
        throw new System.NotImplementedException();                                                                                       // NOT IMPLEMENTED
    }

    void ISocialPlatform.LoadAchievements(System.Action<IAchievement[]> callback)
    {
        throw new System.NotImplementedException();                                                                                                   // NOT IMPLEMENTED
    }

    IAchievement ISocialPlatform.CreateAchievement()
    {
        throw new System.NotImplementedException();                                                                                // NOT IMPLEMENTED
    }

    void ISocialPlatform.ReportScore(long score, string board, System.Action<bool> callback)
    {
        // Returns at once; the submission happens over later frames, and the callback fires when
        // the request completes.
        StartCoroutine(GHSendScore(score, board, callback));
    }

    void ISocialPlatform.LoadScores(string leaderboardID, System.Action<IScore[]> callback)
    {
        StartCoroutine(GHLoadScores(leaderboardID, callback));
    }
	
    ILeaderboard ISocialPlatform.CreateLeaderboard()
    {
        throw new System.NotImplementedException();             // NOT IMPLEMENTED
    }

    void ISocialPlatform.ShowAchievementsUI()
    {
        throw new System.NotImplementedException();                                             // NOT IMPLEMENTED

    }

    void ISocialPlatform.ShowLeaderboardUI()
    {
        throw new System.NotImplementedException();                                                            // NOT IMPLEMENTED
    }
  
	protected static GHPlatform _instance;
	private GHLocalUser _localUser; 

	public static GHPlatform instance 
	{
		get 
		{
			// AddComponent runs Awake immediately, which assigns _instance, so the getter returns
			// the new component in the same call; if that component is later destroyed, the next
			// access builds another.
			if (_instance == null) 
			{
				
				GameObject go = new GameObject ("GHPlatform");
				go.AddComponent<GHPlatform> ();

			}
			return _instance;
		}

	}

	void Awake()
	{

		// Keeps one platform per session; any later copy removes its own component and is not kept
		// across scene loads.
		if (_instance == null)
		{
			_instance = this;
			// This platform is the game's Social.Active, for the player named on the leaderboard.
			_localUser = new GHLocalUser(PlayerPrefs.GetString("HighScoreName", "Anonybeast"), SystemInfo.deviceUniqueIdentifier);
			Social.Active = this;
		}
		else
		{
			Destroy(this);
			return;
		}

		// Reached only by the kept instance, so the local user and the Social.Active binding
		// survive scene loads.
		DontDestroyOnLoad(gameObject);
	}

	void Timeout()
	{
		Debug.LogWarning ("GH authentication timed out");
	}
	
	void ISocialPlatform.Authenticate(ILocalUser user, System.Action<bool> callback)
	{
		// Succeeds for any user without contacting the server, and calls back synchronously.
		callback(true);
	}

	void ISocialPlatform.LoadFriends(ILocalUser user, System.Action<bool> callback)
	{
		throw new System.NotImplementedException();
	}

	bool ISocialPlatform.GetLoading(ILeaderboard board)
	{
		throw new System.NotImplementedException();
	}

	ILocalUser ISocialPlatform.localUser { 

        get{ return _localUser; }

	}

	#endregion

	// Submit score to the given leaderboard
	private IEnumerator GHSendScore(long score, string board, Action<bool> callback)
	{
		// Posted fields are the local user's display name, the score as decimal text, and the
		// board name under the key type.
		WWWForm form = new WWWForm();

		form.AddField( "name", _localUser.userName);
		form.AddField( "score", score.ToString());
		form.AddField( "type", board);
	

		WWW www = new WWW( GLO.apiEndpoint, form);
		yield return www;

		bool retval = false;

		// Success needs no transport error and a reply body that matches this literal exactly; any
		// other text, even equivalent JSON with extra spaces, counts as failure and is logged.
		if (www.isDone && www.error == null && www.text == "[\"resp\",\"ok\"]")
		{
			Debug.Log ("Score submission complete");
			retval = true;
		}
		else
		{ 
			Debug.Log ("Score could not be submitted, got " + www.text);
			retval = false;
		}

		callback (retval);

	}

	private IEnumerator GHLoadScores(string board, Action<IScore[]> callback)
	{
		// A GET request that passes the board as the escaped type query parameter, matching the
		// type field used when submitting.
		WWW www = new WWW(GLO.apiEndpoint + "?type=" + WWW.EscapeURL(board));
		yield return www;

		// The reply's table, best first; an error or an unreadable reply gives no scores.
		Hashtable table = www.error == null ? MiniJSON.jsonDecode(www.text) as Hashtable : null;
		ArrayList rows = table != null ? table["scores"] as ArrayList : new ArrayList();
		GHScore[] scores = new GHScore[rows.Count];
		for (int i = 0; i < rows.Count; i++)
		{
			Hashtable row = (Hashtable)rows[i];
			// Each row must hold name and score as strings; a non-numeric score makes long.Parse
			// throw, and the callback is then never reached. Rank follows list order, so the third
			// row gets rank 3, and date is the local load time rather than a server value.
			scores[i] = new GHScore { leaderboardID = board, userID = (string)row["name"], value = long.Parse((string)row["score"]), rank = i + 1, date = System.DateTime.Now };
		}

		// When the request errors or the reply doesn't decode to an object, an empty array is
		// passed here rather than null.
		callback(scores);



	}

    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {
        throw new NotImplementedException();
    }
}
