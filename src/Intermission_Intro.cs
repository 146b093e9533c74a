/*
 * Plays the intro intermission: a text crawl and the player image rise up the screen, both fade
 * out, then a background fades in and eases upward before the scene fades to the loader level.
 * Start places the text and image, waits a frame, and hands over to AnimateIntro, which chains
 * into FadeBackgroundIn and ScrollBackgroundUpwards running side by side. The scrolling flag is
 * shared by Update, ScrollBackgroundUpwards and StopAndFade, so either a key press or the end of
 * the background scroll starts the final fade.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Intermission_Intro : MonoBehaviour
{
	public GUIText scrollText1;
	public float scrollTextOffset = 40f;
	public float scrollSpeed = 3f;
	public string levelName;
	public SpriteManager _sm;
	public TouchManager _tm;
	public float pulseDuration = 0.8f;
	public float fadeOutPosition = 80f;
	private bool scrolling = true;
	private Material textMaterial;
	public float fadeOutTime = 0.5f;

	public GUITexture playerTexture;
	public GUITexture bgTexture;
	public float bgScrollFrom = -485;
	public float bgScrollTo = -180;
	public float bgScrollTime = 10f;
	public float pauseTime = 1.0f;
	public float fadeTime = 0.5f;
	public AudioControl audioSource;
	public AudioClip clickSound;
	public Font buttonFont;
	
	private string playerName;
	
	private Vector2 pixelScale = new Vector2(1.0f, 1.0f);
	
	public CameraFX cameraFX;
	
	public IEnumerator Start() 
	{
		Time.timeScale = 1f;
		
		playerName = PlayerProfile.profileName;
			
		//load from a text file
		TextAsset ta = (TextAsset)Resources.Load("Intermissions/Intro", typeof(TextAsset));
		// The profile name replaces each "{CHAR}" placeholder in the intro text.
		scrollText1.text = ta.text.Replace("{CHAR}", playerName);
		textMaterial = scrollText1.material;
		
		Vector2 offset = scrollText1.pixelOffset;
		offset.x = GLO.designResolution.x/2f + scrollTextOffset;
		scrollText1.pixelOffset = offset;
		offset = scrollText1.pixelOffset;
		offset.y = -600f;
		scrollText1.pixelOffset = offset;
		
		yield return null; //wait for the next frame to let the camera initialize!
		
		pixelScale = S.GetPixelScale();	
		offset = scrollText1.pixelOffset;
		// Moving the text down by its own height, converted from screen pixels to offset units,
		// starts it just below the bottom edge.
		offset.y = -1f * (scrollText1.GetScreenRect().height/pixelScale.y);
		scrollText1.pixelOffset = offset;
		
		//fix for X SMALL resolution bug
		(scrollText1.GetComponent(typeof(ScaledText)) as ScaledText).ForceUpdate();
		
		
		//update player rect
		Rect inset = playerTexture.pixelInset;
		inset.y = -800*pixelScale.y;
		playerTexture.pixelInset = inset;
		
		
		StartCoroutine(AnimateIntro());
	}
	
	public IEnumerator AnimateIntro()
	{

		while(scrollText1.pixelOffset.y <= fadeOutPosition)
		{
			float curScrollSpeed = scrollSpeed;

			Vector2 offset = scrollText1.pixelOffset;
			// The text offset rises scrollSpeed units per second while the image inset, in screen
			// pixels, rises by that times pixelScale.y, so with speed 3 and scale 1.5 the image
			// moves 4.5 pixels a second and keeps pace with the text.
			offset.y = scrollText1.pixelOffset.y + Time.deltaTime * curScrollSpeed;
			scrollText1.pixelOffset = offset;
			Rect inset = playerTexture.pixelInset;
			inset.y = playerTexture.pixelInset.y + Time.deltaTime * curScrollSpeed * pixelScale.y;
			playerTexture.pixelInset = inset;
			
			yield return null;	
		}
		
		yield return new WaitForSeconds(pauseTime);
		
		//fade out text + player image
		float timeElapsed = 0;
	    while(timeElapsed < fadeTime)
	    {
	    	Color textColor = textMaterial.color;
	    	// Mathf.Lerp clamps its factor, so with fadeOutTime 0.5 the text alpha is 0.5 and the
	    	// player alpha 0.25 at 0.25 seconds, and both reach 0 at 0.5.
	    	textColor.a = Mathf.Lerp(1f, 0f, timeElapsed/fadeOutTime);
	    	textMaterial.color = textColor;
		    Color playerColor = playerTexture.color;
		    playerColor.a = Mathf.Lerp(0.5f, 0f, timeElapsed/fadeOutTime);
		    playerTexture.color = playerColor;
	        timeElapsed += Time.deltaTime;
	        yield return null;
	    }
		scrollText1.enabled = false;
		playerTexture.enabled = false;
		
		timeElapsed = 0;
		
		//fade in background
		bgTexture.enabled = true;
		bgTexture.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		
		StartCoroutine(FadeBackgroundIn());		
		StartCoroutine(ScrollBackgroundUpwards());
	}
	
	
	public IEnumerator FadeBackgroundIn() {
		float timeElapsed = 0;
	    while(timeElapsed < fadeTime)
	    {
		    Color bgColor = bgTexture.color;
		    bgColor.a = Mathf.Lerp(0.0f, 0.5f, timeElapsed/fadeOutTime);
		    bgTexture.color = bgColor;
	        timeElapsed += Time.deltaTime;
	        yield return null;
	    }	
	}
	
	public IEnumerator ScrollBackgroundUpwards() {
		float startTime = Time.time;
		float percent = 0.0f;
		
		// The from and to fields are overwritten with pixel-scaled values, so a scale of 2 turns
		// -485 into -970.
		bgScrollFrom *= S.GetPixelScale().y;
		bgScrollTo *= S.GetPixelScale().y;
		
		while(percent<1.0f) {
			percent = (Time.time - startTime)/bgScrollTime;
			Rect inset = bgTexture.pixelInset;
			inset.y = Mathfx.EaseOut(bgScrollFrom, bgScrollTo, percent);
			bgTexture.pixelInset = inset;
			yield return null;
		}
		yield return new WaitForSeconds(pauseTime);
		

		//animate out
		if(scrolling)
			StartCoroutine(StopAndFade());
	}

	public void Update() {
		// Any key skips ahead while scrolling; StopAndFade clears scrolling, so the fade starts
		// once.
		if(scrolling && Input.anyKeyDown)
			StartCoroutine(StopAndFade());
	}
	
	public IEnumerator StopAndFade() {
		scrolling = false;
		
		//fade out background image
		float timeElapsed = 0;
	    while(timeElapsed < fadeOutTime)
	    {
		    Color bgColor = bgTexture.color;
		    bgColor.a = Mathf.Lerp(1f, 0f, timeElapsed/fadeOutTime);
		    bgTexture.color = bgColor;
	        timeElapsed += Time.deltaTime;
	        yield return null;
	    }

		Application.LoadLevel(GLO.loaderLevel);
	}
	
	public void TouchedContinue() {
		StartCoroutine(StopAndFade());
	}
}
