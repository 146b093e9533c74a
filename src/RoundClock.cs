/*
 * Counts down a boxing round and shows the whole seconds left in a GUIText. Start finds GameState
 * and sets round 1. It also schedules UpdateTimeDisplay every 0.4 seconds by name and fills the
 * display with the full round time. StartTimer and ResumeTimer set counting, and Update then
 * subtracts frame time. When time reaches zero, RoundOver or StopTimer clear the flag. The display
 * refreshes only on the repeating invoke, not when time is changed. The Format methods turn a time
 * into two-digit minute, second and hundredth strings.
 */
using UnityEngine;
public class RoundClock : MonoBehaviour
{
	/// <summary>
	/// Field initializers run before this body, so roundTime is 180 here and roundMinutes becomes
	/// 3.
	/// </summary>
	public RoundClock()
	{
		roundMinutes = Mathf.Floor( roundTime / 60 );
	}

	/// <summary>
	/// Each part of the time left, with two digits: 125.5 gives "02", "05" and "50".
	/// </summary>
	public virtual string FormatTimeMinutes( float timeLeft )
	{
		minutes = Mathf.FloorToInt( timeLeft / 60 );
		return minutes.ToString( "D2" );
	}

	public virtual string FormatTimeSeconds( float timeLeft )
	{
		seconds = Mathf.FloorToInt( timeLeft ) % 60;
		return seconds.ToString( "D2" );
	}

	public virtual string FormatTimeMicroseconds( float timeLeft )
	{
		// This gives hundredths of a second, not microseconds. For 12.345, FloorToInt(1234.5) is
		// 1234, and 1234 % 100 gives "34".
		microseconds = Mathf.FloorToInt( timeLeft * 100 ) % 100;
		return microseconds.ToString( "D2" );
	}

	public virtual void UpdateTimeDisplay()
	{
		//Count From 180 to 0
		string tempTime = Mathf.Clamp( Mathf.Floor( roundTimeLeft ), 0, roundTime ).ToString();
		// The text is assigned only when it changes, which avoids rewriting the GUIText on every
		// 0.4-second tick.
		if( tempTime != scoreDisplay.text )
		{
			scoreDisplay.text = tempTime;
		}
	}

	public virtual void Start()
	{
		gameState = Camera.main.GetComponent(typeof(GameState)) as GameState;
		roundNumber = 1;
		InvokeRepeating( timeUpdateFunc, 0, timeUpdateInterval );
		scoreDisplay = (GetComponent(typeof(GUIText)) as GUIText);
		// This must follow the GUIText lookup, because ResetTime updates the display through
		// scoreDisplay.
		ResetTime();
	}

	public virtual void ResetTime()
	{
		roundTimeLeft = roundTime;
		UpdateTimeDisplay();
	}

	public virtual void StartTimer()
	{
		audio.PlayOneShot( bellSound );
		// roundBeganTime is recorded here, but the countdown itself uses frame deltas in Update.
		roundBeganTime = Time.time;
		counting = true;
	}

	public virtual float GetTimeRemaining()
	{
		return roundTimeLeft;
	}

	public virtual float GetTimeElapsed()
	{
		// For example, 180 - 30 gives 150 seconds elapsed.
		return ( roundTime - roundTimeLeft );
	}

	public virtual int GetRoundNumber()
	{
		return roundNumber;
	}

	public virtual void Update()
	{
		if( counting )
		{
			roundTimeLeft -= Time.deltaTime;
			// The last frame can take roundTimeLeft slightly below zero. It is not reset to 0
			// here; only the display clamps it.
			if( roundTimeLeft <= 0 )
			{
				RoundOver();
			}
		}
	}
	public virtual void RoundOver()
	{
		counting = false;
	}
	public virtual void StopTimer()
	{
		counting = false;
	}
	public virtual void ResumeTimer()
	{
		counting = true;
	}
	public virtual float GetRoundTimeLeft()
	{
		return roundTimeLeft;
	}
	public virtual void RestoreTimeLeft(float timeLeft)
	{
		// This changes the time without touching counting or the display. The text catches up on
		// the next 0.4-second tick.
		roundTimeLeft = timeLeft;
	}
	public virtual void SetRoundNumber(int newRound)
	{
		roundNumber = newRound;
	}
	
	public float roundTime = 180;
	private float roundTimeLeft;
	private float roundMinutes;
	private GUIText scoreDisplay;
	private bool display = true;
	private float roundBeganTime;
	private GameState gameState;
	private string[] clockStringArray;
	private int minutes;
	private int seconds;
	public int rounds = 3;
	private int roundNumber;
	/// <summary>
	/// InvokeRepeating looks the method up by this name, so renaming UpdateTimeDisplay needs this
	/// string changed too.
	/// </summary>
	private string timeUpdateFunc = "UpdateTimeDisplay";
	private float timeUpdateInterval = 0.4f;
	private float lastTime;
	private bool counting;
	private bool showMicroseconds = true;
	private int microseconds;
	public string sep = "'";
	public AudioClip bellSound;
	public float oldTimeLeft;
}
