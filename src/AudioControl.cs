using System.Collections;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; before Start runs, each member falls back to the component's own audio
	/// source.
	/// </summary>
	private AudioSource myAudio;
	public float volume
	{
		get
		{
			if (this.myAudio)
			{
				return this.myAudio.volume;
			}
			return base.audio.volume;
		}
		set
		{
			if (this.myAudio)
			{
				this.myAudio.volume = value;
			}
			else
			{
				base.audio.volume = value;
			}
		}
	}
	private bool _soundEnabled = true;
	public bool soundEnabled
	{
		get
		{
			return this._soundEnabled;
		}
		set
		{
			this._soundEnabled = value;
		}
	}
	private void Start()
	{
		this.myAudio = base.audio;
	}
	public float GetClipLength()
	{
		if (!this.myAudio) this.myAudio = base.audio;
		return this.myAudio.clip.length;
	}
	public void Play()
	{
		if (this._soundEnabled)
		{
			if (this.myAudio)
			{
				this.myAudio.Play();
			}
			else
			{
				base.audio.Play();
			}
		}
	}
	public void PlayOneShot(AudioClip newClip)
	{
		if (this._soundEnabled)
		{
			if (this.myAudio)
			{
				this.myAudio.PlayOneShot(newClip);
			}
			else
			{
				base.audio.PlayOneShot(newClip);
			}
		}
	}
	public void Stop()
	{
		if (this.myAudio)
		{
			this.myAudio.Stop();
		}
		else
		{
			base.audio.Stop();
		}
	}
	/// <summary>
	/// Linear fade to zero over duration, then stops and restores the starting volume so the next
	/// Play is not silent.
	/// </summary>
	public IEnumerator FadeOut(float duration)
	{
		float startTime = Time.time;
		if (!this.myAudio) this.myAudio = base.audio;
		float startVolume = this.myAudio.volume;
		while (Time.time - startTime < duration)
		{
			this.myAudio.volume = Mathf.Lerp(startVolume, 0f, (Time.time - startTime) / duration);
			yield return 0;
		}
		this.myAudio.Stop();
		this.myAudio.volume = startVolume;
		yield break;
	}
}
