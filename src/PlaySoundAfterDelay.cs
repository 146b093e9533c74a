/*
 * Plays the clip once, delay seconds after each time the component is enabled.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Extensions/Play Sound After Delay")]
public class PlaySoundAfterDelay : MonoBehaviour 
{
	public float delay = 0;
	public AudioClip clip;
	
	void OnEnable () {
		StartCoroutine(Play());
	}
	
	IEnumerator Play()
	{
		yield return new WaitForSeconds(delay);
		NGUITools.PlaySound(clip);
	}
}
