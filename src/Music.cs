using UnityEngine;
using System.Collections;

/// <summary>
/// The music player kept across scenes. PlayerPrefs MusicEnabled (1 or 0) and MusicVolume (0..1)
/// are its settings; the music checkbox sends it OnActivate.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Music : MonoBehaviour
{
	private static Music _instance;

	public static Music instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("Music");
				go.AddComponent<Music>();
			}
			return _instance;
		}
	}

	public bool looping
	{
		get { return audio.loop; }
		set { audio.loop = value; }
	}

	private bool musicEnabled
	{
		get { return PlayerPrefs.GetInt("MusicEnabled", 1) == 1; }
	}

	private float volume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 0.25f); }
	}

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		audio.volume = volume;
	}

	/// <summary>
	/// Plays Resources/Music/name from the start, unless music is switched off.
	/// </summary>
	public void LoadTrack(string trackName)
	{
		audio.Stop();
		audio.clip = (AudioClip)Resources.Load("Music/" + trackName, typeof(AudioClip));
		audio.volume = volume;
		if (musicEnabled)
			audio.Play();
	}

	public IEnumerator FadeOut(float seconds)
	{
		float from = audio.volume;
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < seconds)
		{
			audio.volume = Mathf.Lerp(from, 0f, (Time.realtimeSinceStartup - startTime) / seconds);
			yield return null;
		}
		audio.Stop();
		audio.volume = volume;
	}

	/// <summary>
	/// Lowers the music to level times its volume for the given seconds.
	/// </summary>
	public IEnumerator DampVolume(float level, float seconds)
	{
		audio.volume = volume * level;
		yield return new WaitForSeconds(seconds);
		audio.volume = volume;
	}

	public void UpdateVolume(float newVolume)
	{
		PlayerPrefs.SetFloat("MusicVolume", newVolume);
		audio.volume = newVolume;
	}

	void OnActivate(bool isChecked)
	{
		PlayerPrefs.SetInt("MusicEnabled", isChecked ? 1 : 0);
		if (isChecked && audio.clip != null && !audio.isPlaying)
			audio.Play();
		else if (!isChecked)
			audio.Stop();
	}
}
