/*
 * Shows short status messages one at a time in an NGUI label. QueueMessage adds to a small FIFO
 * queue, and Update starts DisplayMessage for the front entry when nothing is showing and the
 * component isn't paused. The coroutine then plays the panel animation forward, holds, and plays
 * it in reverse. All three steps share the showing flag, so a message that arrives while another
 * is on screen is dropped rather than queued.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Encouragement : MonoBehaviour {
	public UILabel myText;
	public float messageDuration = 1f;
	public float animDuration = .15F;
	public float margin 		= 10f;
	public bool showing = false;
	private bool calledOnceThisFrame = false;
	public GameState gameState;
	
	private UnityScript.Lang.Array messageQueue = new UnityScript.Lang.Array();
	public bool paused = false;
	public AudioClip soundEffect;
	
	private	int maxLength = 1;
	
	public Animation anim;
	public GameObject encouragementPanel;
	
	public float messageRepeatTimeout = 5f;
	public string lastMessage;
	public float lastMessageTime;
	
	public void Start(){
		showing = false;
		myText.text = string.Empty;
		NGUITools.SetActive(encouragementPanel, false);
	}
	
	public void QueueMessage(string message){
		// Messages are dropped while one is showing, in Train mode, or when the next opponent name
		// is one of the three listed. Count is checked before adding, so with maxLength 1 the
		// queue accepts at Count 0 and 1 and rejects at 2, holding at most two.
		if(!showing && GameSession.nextOpponentName != "Pig" && GameSession.nextOpponentName != "PigSanta" 
			&& GameSession.nextOpponentName != "TurkeyPilgrim" && gameState.gameMode != GameMode.Train && messageQueue.Count <= maxLength)
			messageQueue.Add(message);
	}
	
	public void Pause(){
		// Pausing only hides the label and blocks new starts; a DisplayMessage already running
		// still finishes and reverses its animation.
		if(myText.enabled)
			myText.enabled = false;
		
		paused = true;
	}
	
	public void Unpause(){
		if(!myText.enabled)
			myText.enabled = true;
		
		paused = false;
	}
	
	public void Update(){
		if(!paused && !showing && messageQueue.length > 0)
			StartCoroutine(DisplayMessage((string)messageQueue.Shift()));
	}
	
	public IEnumerator DisplayMessage(string message){
		// A message equal to the last one is skipped for messageRepeatTimeout seconds of unscaled
		// time. The window counts from when the previous message started hiding, since
		// lastMessageTime is stamped at that point.
		if(lastMessage == message && Time.realtimeSinceStartup - lastMessageTime < messageRepeatTimeout) {
			yield break;
		}
		
		GameHUDAnimation.Play(anim, "StatusMessage", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		myText.enabled = true;
		myText.text = message;
		NGUITools.PlaySound(soundEffect);
		showing = true;
		
		yield return new WaitForSeconds(animDuration + messageDuration);
		
		GameHUDAnimation.Play(anim, "StatusMessage", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);		
		showing = false;
		
		lastMessage = message;
		lastMessageTime = Time.realtimeSinceStartup;
	}
}
