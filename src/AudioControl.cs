/*
 * Wraps the GameObject's AudioSource with a sound on/off switch and a timed fade-out. The source
 * is cached in Start, and calls made before that fall back to the component's audio property. The
 * switch blocks Play and PlayOneShot but not Stop or FadeOut.
 */
using System.Collections;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
	private AudioSource myAudio;
	public float volume
	{
		get
		{
			if (myAudio)
			{
				return myAudio.volume;
			}
			return audio.volume;
		}
		set
		{
			if (myAudio)
			{
				myAudio.volume = value;
			}
			else
			{
				audio.volume = value;
			}
		}
	}
	private bool _soundEnabled = true;
	public bool soundEnabled
	{
		get
		{
			return _soundEnabled;
		}
		set
		{
			_soundEnabled = value;
		}
	}
	private void Start()
	{
		myAudio = audio;
	}
	public float GetClipLength()
	{
		if (!myAudio) myAudio = audio;
		// Needs a clip assigned to the source.
		return myAudio.clip.length;
	}
	public void Play()
	{
		if (_soundEnabled)
		{
			if (myAudio)
			{
				myAudio.Play();
			}
			else
			{
				audio.Play();
			}
		}
	}
	public void PlayOneShot(AudioClip newClip)
	{
		if (_soundEnabled)
		{
			if (myAudio)
			{
				myAudio.PlayOneShot(newClip);
			}
			else
			{
				audio.PlayOneShot(newClip);
			}
		}
	}
	public void Stop()
	{
		if (myAudio)
		{
			myAudio.Stop();
		}
		else
		{
			audio.Stop();
		}
	}
	/// <summary>
	/// Lowers the volume linearly once per frame, then stops and restores the starting volume so
	/// the next Play is not silent. Example: a 2 s fade from volume 1 gives about 0.5 after 1 s; a
	/// duration of zero skips the loop and stops at once.
	/// </summary>
	public IEnumerator FadeOut(float duration)
	{
		float startTime = Time.time;
		if (!myAudio) myAudio = audio;
		float startVolume = myAudio.volume;
		while (Time.time - startTime < duration)
		{
			myAudio.volume = Mathf.Lerp(startVolume, 0f, (Time.time - startTime) / duration);
			yield return 0;
		}
		myAudio.Stop();
		myAudio.volume = startVolume;
		yield break;
	}
}
