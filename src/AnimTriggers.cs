/*
 * Offers public methods that play a sound from soundEffects by index, with a debug-build log, or
 * play a named animation on this object.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour
{
	public AudioClip[] soundEffects;
	
	public void DoSound(int clipIndex)
	{
		if(clipIndex<soundEffects.Length)
		{
			if(Debug.isDebugBuild)
				Debug.Log("Triggering sound effect "+clipIndex);
			NGUITools.PlaySound(soundEffects[clipIndex]);
		}
		else
			Debug.Log("Clip index lower than # sound effects",this);
	}
	public void DoAnimation(string animName)
	{
		animation.Play(animName);
	}
}
