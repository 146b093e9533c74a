/*
 * Shows a label over a world-space target, floats it upward, fades it out, then destroys itself.
 * Start runs as a coroutine that projects the target's position once and then animates each frame.
 * The text setter finds the label itself, so text can be set before Start runs.
 */
using UnityEngine;
using System.Collections;

public class UnitDamagePopup : MonoBehaviour {
	
	public Transform target;
	
	public float floatFrom = 0.2f;
	public float floatTo = 0.3f;
	
	public float floatDuration = 1f;
	public float fadeDelay = 0.4f;
	
	private Transform mTrans;
	public Camera mGameCam;
	private Camera mUICam;
	
	private Vector3 mPos;
	private float mVerticalPos;
	private Vector2 offset;
	
	private UILabel label;
	
	// Use this for initialization
	IEnumerator Start () {
		
		if (target == null) {
			// Target has been destroyed. Now destroy ourselves.
			Destroy(gameObject);
			yield break;
		}
		mTrans = transform;
		
		if (mGameCam == null) {
			mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
		}
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);

		if (label == null) {
			label = GetComponentInChildren<UILabel>();
		}
		
		// Passing through viewport coordinates maps the target's on-screen spot from the game
		// camera into the UI camera's world space, and depth is then set to zero.
		mPos = mGameCam.WorldToViewportPoint (target.position);			
		mPos = mUICam.ViewportToWorldPoint (mPos);	
		mPos.z = 0f;	
		
		mTrans.position = mPos + (Vector3.up * floatFrom);

		float startTime = Time.time;
		Color baseColor = label.color;

		while (Time.time - startTime < floatDuration ) {
	
			mVerticalPos = Mathfx.Hermite (floatFrom, floatTo, ((Time.time-startTime) / floatDuration));
			mTrans.position = mPos + (Vector3.up * mVerticalPos);
			
			if (Time.time - startTime > fadeDelay) {
				// Alpha goes from 1 to 0 over the time left after fadeDelay; with defaults 0.4 and
				// 1, at 0.7 seconds it is (0.7-0.4)/0.6 = 0.5.
				baseColor.a = Mathf.Lerp(1f, 0f, (Time.time - startTime - fadeDelay) / (floatDuration - fadeDelay));
				label.color = baseColor;
			}
			
			yield return null;
		}
		Destroy(gameObject);
	}
	
	public string text {
		get { return _text; }
		set {
			_text = value;
			if (label == null)
			{
				label = GetComponentInChildren<UILabel>();
			}
			label.text = _text;
			
		}
	}
	private string _text;
}
