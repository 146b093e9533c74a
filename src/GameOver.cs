/*
 * Plays a timed game-over cutscene and then loads the credits level. Start runs FadeIn and
 * PanSequence side by side. PanSequence, after holding, starts PhotoSequence, which starts
 * ScrollText, which calls CreditsSequence at its end. PanSequence, PhotoSequence and ScrollText
 * each reset the shared startTime before timing their own phase. Update runs alongside every
 * phase: it picks the scroll speed from the mouse button, and it jumps straight to the credits
 * when the back key or Escape is pressed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameOver : MonoBehaviour
{
	public GUIText gameOverText;

	public float animationDuration = 8f;

	public float photoSequenceDuration = 3f;

	public float startTime;

	public float holdPanSequenceTime = 1f;

	public float fadeVolumeSpeed = 0.2f;

	public Music music;

	public float textFadeTime = 2f;

	public float fastScrollRate = 35f;

	public float normalScrollRate = 15f;

	private float scrollRate;

	public float scrollFinalPos;

	private string epilogueText = "TEST";

	public GUITexture blackOverlay;

	public GUITexture background;

	public GUITexture foreground;

	public GUITexture screenshotOverlay;

	public Transform flashParticles;

	public Transform flameParticles;

	public Vector2 backgroundStartPos;

	public Vector2 backgroundEndPos;

	public Vector2 backgroundStartSize;

	public Vector2 backgroundEndSize;

	public Vector2 foregroundStartPos;

	public Vector2 foregroundEndPos;

	public Vector2 foregroundStartSize;

	public Vector2 foregroundEndSize;

	public float fadeInTime;

	public float flashesStartY;

	public float flashesEndY;

	public float backgroundVelocity;

	public float playerVelocity;

	public Vector2 backgroundTintRange;

	public float backgroundPulseSpeed;

	public Color playerBaseColor;

	public Color playerFlashColor;

	public Color screenshotBaseColor;

	public Color screenshotDarkenedColor;

	public Vector2 photoStart;

	public Vector2 photoEnd;

	public Vector2 photoStartSize;

	public Vector2 photoEndSize;

	public AudioControl crowdAudio;

	public AudioClip cameraFlash;

	public AudioSource audioSource;

	public float flashTime;

	public float flashLikelihood;

	private int slideIndex;

	private bool flashing = false;

	/// <summary>
	/// Sets defaults for the inspector fields. Values serialized on the component replace them.
	/// </summary>
	public GameOver()
	{
		// This value only lasts until the first Update, which sets scrollRate again on every
		// frame.
		scrollRate = normalScrollRate;
		scrollFinalPos = 500f;
		backgroundStartPos = new Vector2(-391f, -176f);
		backgroundEndPos = new Vector2(-240f, -353f);
		backgroundStartSize = new Vector2(633f, 768f);
		backgroundEndSize = new Vector2(480f, 512f);
		foregroundStartPos = new Vector2(-220f, -200f);
		foregroundEndPos = new Vector2(-148f, -312f);
		foregroundStartSize = new Vector2(631f, 800f);
		foregroundEndSize = new Vector2(394f, 500f);
		fadeInTime = 0.3f;
		flashesStartY = 0.23f;
		flashesEndY = -0.7545f;
		backgroundVelocity = 0.3f;
		playerVelocity = 2f;
		backgroundTintRange = new Vector2(0.6f, 0.4f);
		backgroundPulseSpeed = 1f;
		playerBaseColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		playerFlashColor = new Color(0.6f, 0.6f, 0.6f, 0.5f);
		screenshotBaseColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		screenshotDarkenedColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
		photoStart = new Vector2(-240f, -160f);
		photoEnd = new Vector2(-120f, -80f);
		photoStartSize = new Vector2(480f, 320f);
		photoEndSize = new Vector2(240f, 160f);
		flashTime = 0.06f;
		flashLikelihood = 0.02f;
	}

	public virtual void Awake()
	{
		// Starts the crowd audio, then replaces the placeholder epilogue with the text of the
		// Intermissions/Epilogue resource.
		crowdAudio.Play();
		TextAsset textAsset = (TextAsset)Resources.Load("Intermissions/Epilogue", typeof(TextAsset));
		epilogueText = textAsset.text;
		MouseHider.ShowMouse(true);
	}

	/// <summary>
	/// The flashing flag stops flashes from overlapping: a call made while a flash runs does
	/// nothing. Otherwise the foreground is tinted with playerFlashColor for flashTime (0.06 s),
	/// then reset to playerBaseColor.
	/// </summary>
	public virtual System.Collections.IEnumerator DoFlash()
	{
		if (!flashing)
		{
			flashing = true;
			S.VaryPlaySound(audioSource, cameraFlash);
			foreground.color = playerFlashColor;
			yield return new WaitForSeconds(flashTime);
			foreground.color = playerBaseColor;
			flashing = false;
		}
	}

	public virtual void Start()
	{
		startTime = Time.time;
		background.pixelInset = new Rect(backgroundStartPos.x, backgroundStartPos.y, backgroundStartSize.x, backgroundStartSize.y);
		foreground.pixelInset = new Rect(foregroundStartPos.x, foregroundStartPos.y, foregroundStartSize.x, foregroundStartSize.y);
		screenshotOverlay.enabled = false;
		StartCoroutine_Auto(FadeIn());
		StartCoroutine_Auto(PanSequence());
	}

	/// <summary>
	/// Fades blackOverlay's alpha from 0.5 to 0 over fadeInTime. With 0.3 s, at 0.15 s percent is
	/// 0.5 and alpha is 0.25. Mathf.Lerp clamps percent, so a last frame past 1 still gives 0.
	/// </summary>
	public virtual System.Collections.IEnumerator FadeIn()
	{
		float fadeInStart = Time.time;
		blackOverlay.enabled = true;
		float percent = (Time.time - fadeInStart) / fadeInTime;
		while (percent < 1f)
		{
			percent = (Time.time - fadeInStart) / fadeInTime;
			blackOverlay.color = new Color(blackOverlay.color.r, blackOverlay.color.g, blackOverlay.color.b, Mathf.Lerp(0.5f, 0f, percent));
			yield return null;
		}
		blackOverlay.enabled = false;
	}

	public virtual System.Collections.IEnumerator PanSequence()
	{
		// Each phase resets startTime because it times itself from its own start.
		startTime = Time.time;
		float percent = (Time.time - startTime) / animationDuration;
		while (percent < 1f)
		{
			percent = (Time.time - startTime) / animationDuration;
			// The roll is made once per frame, so the flash rate depends on the frame rate. At 60
			// fps a 0.02 chance gives about 1.2 flashes per second.
			if (UnityEngine.Random.value < flashLikelihood)
			{
				StartCoroutine_Auto(DoFlash());
			}
			// PingPong moves between 0 and 1, so the tint swings between the two range values.
			// With (0.6, 0.4), a ping-pong value of 0.5 gives 0.6 + 0.5 × -0.2 = 0.5.
			float colorValue = backgroundTintRange.x + Mathf.PingPong(Time.time * backgroundPulseSpeed, 1f) * (backgroundTintRange.y - backgroundTintRange.x);
			background.color = new Color(colorValue, colorValue, colorValue, 0.5f);
			// Both layers pan and resize linearly. At percent 0.5 the background x is the midpoint
			// of -391 and -240, which is -315.5.
			background.pixelInset = new Rect(Mathf.Lerp(backgroundStartPos.x, backgroundEndPos.x, percent), Mathf.Lerp(backgroundStartPos.y, backgroundEndPos.y, percent), Mathf.Lerp(backgroundStartSize.x, backgroundEndSize.x, percent), Mathf.Lerp(backgroundStartSize.y, backgroundEndSize.y, percent));
			foreground.pixelInset = new Rect(Mathf.Lerp(foregroundStartPos.x, foregroundEndPos.x, percent), Mathf.Lerp(foregroundStartPos.y, foregroundEndPos.y, percent), Mathf.Lerp(foregroundStartSize.x, foregroundEndSize.x, percent), Mathf.Lerp(foregroundStartSize.y, foregroundEndSize.y, percent));
			flashParticles.localPosition = new Vector3(flashParticles.localPosition.x, Mathf.Lerp(flashesStartY, flashesEndY, percent), flashParticles.localPosition.z);
			yield return null;
		}
		yield return new WaitForSeconds(holdPanSequenceTime);
		StartCoroutine_Auto(PhotoSequence());
	}

	public virtual System.Collections.IEnumerator PhotoSequence()
	{
		startTime = Time.time;
		// Swaps the panned layers for the screenshot and stops the flash particles from emitting
		// new particles. Then it fires one flash at the start.
		screenshotOverlay.enabled = true;
		foreground.enabled = false;
		background.enabled = false;
		(flashParticles.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).emit = false;
		audioSource.volume = 1f;
		StartCoroutine_Auto(DoFlash());
		float percent = (Time.time - startTime) / photoSequenceDuration;
		while (percent < 1f)
		{
			percent = (Time.time - startTime) / photoSequenceDuration;
			// Moves and shrinks the screenshot from photoStart to photoEnd, interpolated with
			// Mathfx.EaseIn, while its tint darkens linearly.
			screenshotOverlay.pixelInset = new Rect(Mathfx.EaseIn(photoStart.x, photoEnd.x, percent), Mathfx.EaseIn(photoStart.y, photoEnd.y, percent), Mathfx.EaseIn(photoStartSize.x, photoEndSize.x, percent), Mathfx.EaseIn(photoStartSize.y, photoEndSize.y, percent));
			screenshotOverlay.color = Color.Lerp(screenshotBaseColor, screenshotDarkenedColor, percent);
			// Each frame moves the volume a small share of the way toward zero. At 60 fps with
			// speed 0.2 that share is 1/300, so about 55% of the volume is left after 3 s.
			crowdAudio.volume = Mathf.Lerp(crowdAudio.volume, 0f, Time.deltaTime * fadeVolumeSpeed);
			yield return null;
		}
		StartCoroutine_Auto(ScrollText());
	}

	public virtual System.Collections.IEnumerator ScrollText()
	{
		gameOverText.enabled = true;
		// The text starts at y -160 and rises until it reaches scrollFinalPos. From -160 to 500 is
		// 660 px: about 44 s at 15 px/s, or about 19 s with the mouse held at 35 px/s.
		gameOverText.pixelOffset = new Vector2(gameOverText.pixelOffset.x, -160f);
		gameOverText.text = epilogueText;
		while (gameOverText.pixelOffset.y < scrollFinalPos)
		{
			gameOverText.pixelOffset = new Vector2(gameOverText.pixelOffset.x, gameOverText.pixelOffset.y + Time.deltaTime * scrollRate);
			yield return null;
		}
		startTime = Time.time;
		float percent = (Time.time - startTime) / textFadeTime;
		Material textMaterial = gameOverText.material;
		// During the fade the text keeps scrolling, and both the text and the screenshot alpha go
		// from 1 to 0. The screenshot starts from 1, whatever alpha it had before.
		StartCoroutine(Music.instance.FadeOut(1f));
		while (percent < 1f)
		{
			percent = (Time.time - startTime) / textFadeTime;
			gameOverText.pixelOffset = new Vector2(gameOverText.pixelOffset.x, gameOverText.pixelOffset.y + Time.deltaTime * scrollRate);
			textMaterial.color = new Color(textMaterial.color.r, textMaterial.color.g, textMaterial.color.b, Mathf.Lerp(1f, 0f, percent));
			screenshotOverlay.color = new Color(screenshotOverlay.color.r, screenshotOverlay.color.g, screenshotOverlay.color.b, Mathf.Lerp(1f, 0f, percent));
			yield return null;
		}
		CreditsSequence();
	}

	public virtual void CreditsSequence()
	{
		// Reached from the end of ScrollText or from the back key in Update.
		Application.LoadLevel(GLO.creditsLevel);
		GameSession.backToSceneSelectFromCredits = true;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0))
		{
			scrollRate = fastScrollRate;
		}
		else
		{
			scrollRate = normalScrollRate;
		}
		// Skips whatever phase is running. The coroutines are not stopped here.
		if (cInput.GetKeyDown("Menu BACK") || Input.GetKeyDown(KeyCode.Escape))
		{
			CreditsSequence();
		}
	}

	public virtual void Main()
	{
	}
}
