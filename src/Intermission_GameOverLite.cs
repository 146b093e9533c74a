/*
 * Plays a game-over intermission: it loads a text resource, puts the player's profile name into
 * it, and scrolls it upward over a drifting player image and a pulsing background while random
 * camera flashes fire. Start places the text below the screen after one frame, then launches
 * AnimateIntro. AnimateIntro scrolls until the text passes fadeOutPosition, pauses, fades
 * everything out, fades the music and ends through ShowFullVersionButton. DoFlash runs as short
 * overlapping coroutines guarded by the flashing flag. ShowFullVersionButton and TouchedContinue
 * both finish in StopAndFade, which loads the credits level.
 */
using System;
using System.Collections;
using UnityEngine;

// attach this script to the top-level container of this intermission.
[Serializable]
public class Intermission_GameOverLite : MonoBehaviour
{
    public GUIText scrollText1;
    public float scrollTextOffset = 40.0f;
    public float scrollSpeed = 3.0f;
    public string levelName; // ignore this; exists just for consistency with other intermission scripts

    // pass al these through just to reduce sudden frame rate drops
    public SpriteManager _sm;
    public TouchManager _tm;

    public float pulseDuration = .8f;
    private bool scrolling = true;
    private Material textMaterial;

    public float fadeOutPosition = 80.0f;
    public Music music;
    public float fadeOutTime = 0.5f;

    public GUITexture playerTexture;
    public GUITexture bgTexture;

    public float bgScrollFrom = -485;
    public float bgScrollTo = -180;
    public float bgScrollTime = 10;

    public float ptScrollSpeed = .5f;
    public float bgScrollSpeed = 3f;

    public float pauseTime = 1.0f;
    public float fadeTime = .5f;

    public AudioControl audioSource;
    public AudioClip clickSound;
    public Font buttonFont;

    private string playerName;
    public Transform flashParticles;

    public Color playerBaseColor = new Color(.5f, .5f, .5f, .5f);
    public Color playerFlashColor = new Color(.6f, .6f, .6f, .5f);

    public float flashesStartY = .23f;
    public float flashesEndY = -.7545f;
    public float flashTime = .06f;
    public float flashLikelihood = .02f;
    public AudioClip cameraFlash;

    public AudioSource crowdAudio;
    public AudioControl flashSource;

    private Vector2 pixelScale = new Vector2(1f, 1f);
    public Vector2 backgroundTintRange = new Vector2(.6f, .4f);
    public float backgroundPulseSpeed = 1f;
    public CameraFX cameraFX;

    private bool finished;
    private bool flashing;

    public virtual IEnumerator Start()
    {
        finished = false;
        playerName = PlayerProfile.profileName;

        TextAsset ta = (TextAsset)Resources.Load("Intermissions/GameOverLite", typeof(TextAsset));
        // Every "{CHAR}" placeholder in the loaded text is replaced with the current profile name.
        scrollText1.text = ta.text.Replace("{CHAR}", playerName);
        textMaterial = scrollText1.material;

        crowdAudio.Play();

        Vector2 offset = scrollText1.pixelOffset;
        offset.x = GLO.designResolution.x / 2 + scrollTextOffset;
        scrollText1.pixelOffset = offset;
        offset = scrollText1.pixelOffset;
        offset.y = -600.0f;
        scrollText1.pixelOffset = offset;

        yield return null;
        pixelScale = S.GetPixelScale();
        offset = scrollText1.pixelOffset;
        // The text's top is placed just below the screen by converting its rect height from screen
        // pixels to design units, e.g. a 300-pixel rect at vertical scale 1.5 gives an offset of
        // -200.
        offset.y = -1 * scrollText1.GetScreenRect().height / pixelScale.y;
        scrollText1.pixelOffset = offset;
        ScaledText scaledTextReference = scrollText1.GetComponent(typeof(ScaledText)) as ScaledText;
        scaledTextReference.ForceUpdate();

        Color playerColor = playerTexture.color;
        playerColor.a = .5f;
        playerTexture.color = playerColor;
        Color bgColor = bgTexture.color;
        bgColor.a = .5f;
        bgTexture.color = bgColor;

        StartCoroutine(AnimateIntro());
    }

    public virtual IEnumerator AnimateIntro()
    {
        // Speeds are units per second because each step is scaled by deltaTime; from -200 to the
        // default 80 at speed 3, the scroll lasts about 93 seconds.
        while (scrollText1.pixelOffset.y <= fadeOutPosition)
        {
            float curScrollSpeed = scrollSpeed;
            Vector2 offset = scrollText1.pixelOffset;
            offset.y = scrollText1.pixelOffset.y + Time.deltaTime * curScrollSpeed;
            scrollText1.pixelOffset = offset;

            Rect playerInset = playerTexture.pixelInset;
            // The player and background move down at their own speeds while the text rises, giving
            // a parallax effect.
            playerInset.y = playerTexture.pixelInset.y - Time.deltaTime * ptScrollSpeed;
            playerTexture.pixelInset = playerInset;
            Rect bgInset = bgTexture.pixelInset;
            bgInset.y = bgTexture.pixelInset.y - Time.deltaTime * bgScrollSpeed;
            bgTexture.pixelInset = bgInset;

            // Each frame has a flashLikelihood chance of starting a flash, roughly 1.2 attempts
            // per second at 60 fps with the default .02; DoFlash ignores attempts made while a
            // flash is running.
            if (UnityEngine.Random.value < flashLikelihood) StartCoroutine(DoFlash());

            // PingPong sweeps 0 to 1 and back every 2/backgroundPulseSpeed seconds, so the grey
            // level swings between the range's x and y, .6 and .4 by default.
            float colorValue = backgroundTintRange.x + Mathf.PingPong(Time.time * backgroundPulseSpeed, 1) * (backgroundTintRange.y - backgroundTintRange.x);
            bgTexture.color = new Color(colorValue, colorValue, colorValue, .5f);

            yield return null;
        }

        yield return new WaitForSeconds(pauseTime);

        float timeElapsed = 0;

        // hide the particle emitter for the camera
        ParticleEmitter pe = flashParticles.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
        pe.emit = false;

        while (timeElapsed < fadeTime)
        {
            // The text alpha falls from 1, and the player and background alpha from .5, toward 0;
            // Lerp clamps its fraction at 1, so each value holds at 0 once reached.
            Color textColor = textMaterial.color;
            textColor.a = Mathf.Lerp(1f, 0, timeElapsed / fadeOutTime);
            textMaterial.color = textColor;
            Color playerColor = playerTexture.color;
            playerColor.a = Mathf.Lerp(.5f, 0, timeElapsed / fadeOutTime);
            playerTexture.color = playerColor;
            Color bgColor = bgTexture.color;
            bgColor.a = Mathf.Lerp(.5f, 0, timeElapsed / fadeOutTime);
            bgTexture.color = bgColor;
            timeElapsed = timeElapsed + Time.deltaTime;
            yield return null;
        }

        playerTexture.enabled = false;

        timeElapsed = 0;
        bgTexture.enabled = true;
        // The background is re-enabled with zero alpha, so it stays invisible.
        bgTexture.color = new Color(.5f, .5f, .5f, 0);

        // The music fade runs as its own coroutine, and the one-second wait gives it time before
        // the scene changes.
        StartCoroutine(Music.instance.FadeOut(1f));

        yield return new WaitForSeconds(1f);

        ShowFullVersionButton();
    }

    public virtual IEnumerator DoFlash()
    {
        // The flag allows only one flash sound and colour change at a time.
        if (!flashing)
        {
            flashing = true;

            flashSource.PlayOneShot(cameraFlash);
            playerTexture.color = playerFlashColor;
            yield return new WaitForSeconds(flashTime);
            // Restores playerBaseColor, whose .5 alpha matches the alpha Start gives the player
            // image.
            playerTexture.color = playerBaseColor;

            flashing = false;
        }
    }

    public virtual void ShowFullVersionButton()
    {
        finished = true;
        StopAndFade();
    }

    public virtual void StopAndFade()
    {
        scrolling = false;

        Application.LoadLevel(GLO.creditsLevel);
        // Application.LoadLevel takes effect after the current frame, so this static flag is set
        // before the credits scene starts.
        GameSession.backToSceneSelectFromCredits = true;
    }

    public virtual void TouchedContinue()
    {
        // Goes straight to credits without setting finished.
        StopAndFade();
    }
}
