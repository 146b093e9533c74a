/*
 * Animates a finger GUITexture and a touch-blast GUITexture to act out taps, holds and drags on
 * screen. Each gesture is a coroutine that moves the finger's pixelInset through timed press, move
 * and lift phases eased by Mathfx. Drag, Hold, Tap and TouchBlast each stamp a last field with
 * Time.time and keep a local copy. A newer call of the same kind overwrites the field, so the
 * older coroutine quits at its next check. Hold leaves the finger down until Release lifts it, and
 * Reset stops everything and hides both textures.
 */
using UnityEngine;
using System.Collections;

public class TutorialFinger : MonoBehaviour {
	
	private GUITexture finger;
	
	public GUITexture touchBlast;
	
	/// <summary>
	/// The finger's width and height, read in Awake. Every gesture centres the finger horizontally
	/// with x minus half this width.
	/// </summary>
	private Vector2 dim;
	
	/// <summary>
	/// Only y is used. Hold, Release and Tap add it, while Drag places the finger at the raw
	/// positions.
	/// </summary>
	public Vector2 touchPointOffset = new Vector2(0, 150);
	
	/// <summary>
	/// How far above the touch point the finger starts before pressing down and ends after lifting.
	/// </summary>
	public float tapHeight = 40.0f;
	
	public float tapDownTime = 0.15f;
	public float tapUpTime = 0.3f;
	
	public float dragTime = 0.4f;
	/// <summary>
	/// Stamps of the newest Drag, Hold and Tap. Two calls in the same frame get equal stamps, so
	/// neither cancels the other.
	/// </summary>
	private float lastDrag = Time.time;
	private float lastHold = Time.time;
	private float lastTap = Time.time;
	private float lastBlast;
	
	/// <summary>
	/// Saved by Hold so that Release lifts the finger from the same point.
	/// </summary>
	private Vector2 holdPos;
	
	/// <summary>
	/// Set true once Hold finishes pressing and false once Release finishes lifting.
	/// </summary>
	private bool holding = false;
	
	public float blastIn = 0.15f;
	public float blastOut = 0.25f;
	
	/// <summary>
	/// Offset of the blast from the finger's inset corner in Drag and Hold, or from the touch point
	/// in TouchBlast.
	/// </summary>
	public Vector2 blastOffset = new Vector2(-15, 4);
	
	/// <summary>
	/// Reads the finger's size before any gesture can run and hides both textures until one does.
	/// </summary>
	public virtual void Awake () {
		finger = guiTexture;
		dim = new Vector2(finger.pixelInset.width, finger.pixelInset.height);
		finger.enabled = false;
		touchBlast.enabled = false;
	}
	
	/// <summary>
	/// Stops every coroutine, the detached TouchBlast included, and restores 0.5 alpha, since
	/// TouchBlast leaves the blast's alpha anywhere between 0 and 0.5.
	/// </summary>
	public virtual void Reset () {
		StopAllCoroutines();
		finger.enabled = false;
		touchBlast.enabled = false;
		Color fingerColor = finger.color;
		fingerColor.a = 0.5f;
		finger.color = fingerColor;
		Color blastColor = touchBlast.color;
		blastColor.a = 0.5f;
		touchBlast.color = blastColor;
	}
	
	/// <summary>
	/// Runs three phases. The finger presses down over tapDownTime. Then the blast turns on and the
	/// finger glides from fromPos to toPos over dragTime, with the blast following it. Finally the
	/// blast turns off and the finger lifts over tapUpTime.
	/// </summary>
	public virtual IEnumerator Drag (Vector2 fromPos, Vector2 toPos) {
		
		lastDrag = Time.time;
		float thisDrag = lastDrag;
		
		finger.enabled = true;
		finger.pixelInset = new Rect(fromPos.x-dim.x/2, fromPos.y + tapHeight, dim.x, dim.y);
		
		float timeElapsed = 0;
		while(timeElapsed < tapDownTime) {		
			if(thisDrag != lastDrag)
				yield break;
			finger.pixelInset = new Rect(fromPos.x-dim.x/2, Mathfx.EaseIn(fromPos.y + tapHeight, fromPos.y, timeElapsed/tapDownTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		touchBlast.enabled = true;
		Color blastColor = touchBlast.color;
		blastColor.a = 0.5f;
		touchBlast.color = blastColor;
		
		timeElapsed = 0;
		while(timeElapsed < dragTime) {
			if(thisDrag != lastDrag)
				yield break;
			Rect fingerInset = finger.pixelInset;
			// The fraction is elapsed time over dragTime. With dragTime 0.4, at 0.2 s it is 0.5,
			// so the finger sits about halfway along the Hermite curve.
			fingerInset.x = Mathfx.Hermite(fromPos.x-dim.x/2, toPos.x-dim.x/2, timeElapsed/dragTime);
			fingerInset.y = Mathfx.Hermite(fromPos.y, toPos.y, timeElapsed/dragTime);	
			finger.pixelInset = fingerInset;
			
			Rect blastInset = touchBlast.pixelInset;
			blastInset.x = finger.pixelInset.x + blastOffset.x;
			blastInset.y = finger.pixelInset.y + blastOffset.y;	
			touchBlast.pixelInset = blastInset;
		
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		touchBlast.enabled = false;

		timeElapsed = 0;
		while(timeElapsed < tapUpTime) {
			
			if(thisDrag != lastDrag)
				yield break;
			finger.pixelInset = new Rect(toPos.x-dim.x/2, Mathfx.EaseOut(toPos.y, toPos.y + tapHeight, timeElapsed/tapUpTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		finger.enabled = false;
		
	}
	
	/// <summary>
	/// Presses the finger down at pos with 0.5 alpha and then places the blast beside it. Both stay
	/// shown, with no further animation, until Release runs.
	/// </summary>
	public virtual IEnumerator Hold (Vector2 pos) {
		holdPos = pos;
		lastHold = Time.time;
		float thisHold = lastHold;
		
		finger.enabled = true;
		Color fingerColor = finger.color;
		fingerColor.a = 0.5f;
		finger.color = fingerColor;
		Color blastColor = touchBlast.color;
		blastColor.a = 0.5f;
		touchBlast.color = blastColor;
		
		finger.pixelInset = new Rect(pos.x-dim.x/2, pos.y + tapHeight, dim.x, dim.y);

		float timeElapsed = 0;
		while(timeElapsed < tapDownTime) {		
			if(thisHold != lastHold)
				yield break;
			
			finger.pixelInset = new Rect(pos.x-dim.x/2, Mathfx.EaseIn(pos.y + tapHeight + touchPointOffset.y, pos.y + touchPointOffset.y, timeElapsed/tapDownTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		Rect blastInset = touchBlast.pixelInset;
		blastInset.x = finger.pixelInset.x + blastOffset.x;
		blastInset.y = finger.pixelInset.y + blastOffset.y;
		touchBlast.pixelInset = blastInset;
		
		touchBlast.enabled = true;
		holding = true;
	}
	
	/// <summary>
	/// Has no stamp check, so it runs to the end unless Reset stops it, and it lifts from the
	/// latest Hold's point.
	/// </summary>
	public virtual IEnumerator Release () {
		
		touchBlast.enabled = false;
		float timeElapsed = 0;
		while(timeElapsed < tapUpTime) {
			
			finger.pixelInset = new Rect(holdPos.x-dim.x/2, Mathfx.EaseOut(holdPos.y + touchPointOffset.y, holdPos.y + tapHeight + touchPointOffset.y, timeElapsed/tapUpTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		finger.enabled = false;
		holding = false;
	}
	
	/// <summary>
	/// Presses at pos, starts TouchBlast there as a separate coroutine without waiting for it, then
	/// lifts.
	/// </summary>
	public virtual IEnumerator Tap (Vector2 pos) {
		
		lastTap = Time.time;
		float thisTap = lastTap;
		
		finger.enabled = true;
		finger.pixelInset = new Rect(pos.x-dim.x/2, pos.y + tapHeight, dim.x, dim.y);

		float timeElapsed = 0;
		while(timeElapsed < tapDownTime) {		
			if(thisTap != lastTap)
				yield break;
			finger.pixelInset = new Rect(pos.x-dim.x/2, Mathfx.EaseIn(pos.y + tapHeight + touchPointOffset.y, pos.y + touchPointOffset.y, timeElapsed/tapDownTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		// A newer Tap cancels this coroutine but not this blast, which stops early only when a
		// newer TouchBlast starts.
		StartCoroutine(TouchBlast(pos));

		timeElapsed = 0;
		while(timeElapsed < tapUpTime) {
			
			if(thisTap != lastTap)
				yield break;
			finger.pixelInset = new Rect(pos.x-dim.x/2, Mathfx.EaseOut(pos.y + touchPointOffset.y, pos.y + tapHeight + touchPointOffset.y, timeElapsed/tapUpTime), dim.x, dim.y);
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		finger.enabled = false;

	}
	
	/// <summary>
	/// Centres the blast on pos plus blastOffset by subtracting half its size. It then eases alpha
	/// from 0 up to 0.5 over blastIn and back to 0 over blastOut, so with 0.15 and 0.25 the blast
	/// shows for about 0.4 s.
	/// </summary>
	public virtual IEnumerator TouchBlast (Vector2 pos) {
		
		lastBlast = Time.time;
		float thisBlast = lastBlast;
		
		float timeElapsed = 0;
		touchBlast.enabled = true;
		
		Rect blastInset = touchBlast.pixelInset;
		blastInset.x = pos.x + blastOffset.x - touchBlast.pixelInset.width/2;
		blastInset.y = pos.y + blastOffset.y - touchBlast.pixelInset.height/2;
		touchBlast.pixelInset = blastInset;
		Color blastColor = touchBlast.color;
		blastColor.a = 0;
		touchBlast.color = blastColor;
		while (timeElapsed < blastIn) 
		{
			
			if(thisBlast != lastBlast)
				yield break;
			
			blastColor = touchBlast.color;
			blastColor.a = Mathfx.EaseIn(0, 0.5f, timeElapsed/blastIn);
			touchBlast.color = blastColor;
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		timeElapsed = 0;
		while (timeElapsed < blastOut) 
		{
			if(thisBlast != lastBlast)
				yield break;
			
			blastColor = touchBlast.color;
			blastColor.a = Mathfx.EaseOut(0.5f, 0, timeElapsed/blastOut);
			touchBlast.color = blastColor;
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		touchBlast.enabled = false;
	}
}
