/*
 * Forwards game events to an Analytics component unless the player has opted out in PlayerPrefs,
 * and tracks total play time across sessions. One instance survives scene loads; the instance
 * property creates a bare one on demand, and extra copies destroy themselves in Awake. Session
 * length is measured with realtime since startup and added to a stored minute total on quit.
 */
using UnityEngine;

public class AnalyticsWrapper : MonoBehaviour
{
	protected static AnalyticsWrapper _instance = null;
	/// <summary>
	/// A lazily created instance has no googleAnalytics set, so its events are dropped until one is
	/// assigned.
	/// </summary>
	public static AnalyticsWrapper instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject go = new GameObject("AnalyticsWrapper");
				_instance = go.AddComponent<AnalyticsWrapper>();
			}
			return _instance;
		}
	}
	
	public Analytics googleAnalytics;
	
	private float _sessionStartTime;
	private int _accumulatedGameplayMinutes;
	
	void Awake() 
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
		
		_sessionStartTime = Time.realtimeSinceStartup;
		_accumulatedGameplayMinutes = PlayerPrefs.GetInt("AccumulatedGameplayMinutes", 0);
	}
	
	void OnApplicationQuit()
	{
		// Minutes are rounded, so 100 s counts as 2 and 20 s as 0.
		int minutesThisSession = Mathf.RoundToInt((Time.realtimeSinceStartup - _sessionStartTime)/60f);
		_accumulatedGameplayMinutes += minutesThisSession;
		PlayerPrefs.SetInt("AccumulatedGameplayMinutes", _accumulatedGameplayMinutes);
		PlayerPrefs.Save();
		RecordEvent("GameSession", "NormalQuit", minutesThisSession);
	}
	
	void Start() 
	{
		RecordEvent("LaunchedGame", GLO.DISTRIBUTION_CHANNEL + "_" + GLO.VERSION);
	}
	
	/// <summary>
	/// The value sent is the stored total from earlier sessions plus this session's rounded
	/// minutes; the stored total is not changed here.
	/// </summary>
	public void RecordAccumulatedGameTimeAtEvent(string key, string label)
	{
		if(PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}

		if(googleAnalytics != null)
		{
			int minutesThisSession = _accumulatedGameplayMinutes + Mathf.RoundToInt((Time.realtimeSinceStartup - _sessionStartTime)/60f);
			googleAnalytics.LogEvent(key, label, minutesThisSession);
		}
	}
	
	public void RecordEvent(string key, string label, int optVal)
	{
		if(PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}
		
		if(googleAnalytics != null)
		{
			googleAnalytics.LogEvent(key, label, optVal);
		}
	}
	
	/// <summary>
	/// Sends a page view with key as the action, not an event.
	/// </summary>
	public void RecordEvent(string key)
	{
		if(PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}
		
		if(googleAnalytics != null)
		{
			googleAnalytics.LogPage(key);
		}
	}
	
	/// <summary>
	/// Sends an event with type as its label and a value of 0.
	/// </summary>
	public void RecordEvent(string key, string type)
	{
		if(PlayerPrefs.GetString("AnalyticsEnabled", "true") == "false")
		{
			return;
		}

		if(googleAnalytics != null)
		{
			googleAnalytics.LogEvent(key, type, 0);
		}
	}
}
