using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Small shared helpers: checksums, screen scale and sound playback.
/// </summary>
public class S
{
	private static Dictionary<string, int> lastClipIndex = new Dictionary<string, int>();

	/// <summary>
	/// Lower-case hex MD5 of the UTF-8 text; the first line of every save file.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(strToEncrypt));
		StringBuilder hashString = new StringBuilder();
		foreach (byte b in hashBytes)
			hashString.Append(b.ToString("x2"));
		return hashString.ToString();
	}

	/// <summary>
	/// The screen size over the design resolution; 960x640 gives (2, 2).
	/// </summary>
	public static Vector2 GetPixelScale()
	{
		return new Vector2(Screen.width / GLO.designResolution.x, Screen.height / GLO.designResolution.y);
	}

	/// <summary>
	/// Plays the clip once with the pitch varied a little around GLO.basePitch.
	/// </summary>
	public static void VaryPlaySound(AudioSource source, AudioClip clip)
	{
		if (source == null || clip == null)
			return;
		source.pitch = GLO.basePitch * Random.Range(0.9f, 1.1f);
		source.PlayOneShot(clip);
	}

	/// <summary>
	/// Plays one of the clips, never the one this key played last time.
	/// </summary>
	public static void PlayNonRepeatingClipForSequence(AudioSource source, string key, AudioClip[] clips)
	{
		if (clips == null || clips.Length == 0)
			return;
		int last;
		if (!lastClipIndex.TryGetValue(key, out last))
			last = -1;
		int index = Random.Range(0, clips.Length);
		if (clips.Length > 1 && index == last)
			index = (index + 1) % clips.Length;
		lastClipIndex[key] = index;
		VaryPlaySound(source, clips[index]);
	}

	public static void PlaySoundAtCamera(AudioClip clip)
	{
		if (clip != null && Camera.main != null)
			AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}

	public static Vector3 Vector3Clone(Vector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	/// <summary>
	/// Clears keys left held from the last scene, so a fight starts with no key down.
	/// </summary>
	public static void FixKeyboard()
	{
		Input.ResetInputAxes();
	}
}
