using UnityEngine;

/// <summary>
/// Click handler that fades the music out.
/// </summary>

[AddComponentMenu("NGUI/Extensions/Button Fade Music Out")]
public class UIButtonFadeMusic : MonoBehaviour
{
	/// <summary>
	/// How long to fade the music out.
	/// </summary>
	public float duration = 0.3f;
	
	//Fade the music
	void OnClick ()
	{
		// A disabled component can still get OnClick messages, so the check stops it fading the
		// music.
		if (enabled)
		{
            StartCoroutine(Music.instance.FadeOut(duration));
		}
	}
	
}
