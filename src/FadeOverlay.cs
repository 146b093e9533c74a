/*
 * Fades a GUITexture's alpha between 0.5 and 0 over fadeTime seconds. Each public fade method
 * first calls Init to cache the texture and GameObject, then activates the object, sets the
 * starting alpha and starts the matching coroutine by name. FadeIn ends with the texture disabled
 * and the object deactivated. FadeOut leaves the overlay visible at half alpha.
 */
using UnityEngine;
public class FadeOverlay : MonoBehaviour
{
	/// <summary>
	/// Caches the components only once. Both fade methods call this first, so no separate setup
	/// call is needed.
	/// </summary>
	public virtual void Init()
	{
		if( !inited )
		{
			myGT = guiTexture;
			myGO = gameObject;
			inited = true;
		}
	}

	public virtual void FadeIn()
	{
		Init();
		myGO.SetActiveRecursively( true );
		myGT.enabled = true;
		Color color = myGT.color;
		color.a = 0.5f;
		myGT.color = color;
		// With the default fadeTime of 0.2 at 60 frames per second, this takes about 12 frames.
		// Alpha goes 0.5, then about 0.46, and so on down to 0.
		StartCoroutine( "DoFadeIn" );
	}

	public virtual System.Collections.IEnumerator DoFadeIn()
	{
		float percent = 0.0f;
		float startTime = Time.time;
		Color color;
		while( percent < 1.0f )
		{
			// On the last frame percent can pass 1. Lerp clamps it, and the lines after the loop
			// then set the exact end value.
			percent = ( Time.time - startTime ) / fadeTime;
			color = myGT.color;
			color.a = Mathf.Lerp( 0.5f, 0.0f, percent );
			myGT.color = color;
			yield return null;
		}
		color = myGT.color;
		color.a = 0.0f;
		myGT.color = color;
		myGT.enabled = false;
		// Once the fade-in ends, the overlay is hidden entirely. A later FadeOut reactivates it.
		myGO.SetActiveRecursively( false );
	}

	public virtual void FadeOut()
	{
		Init();
		myGO.SetActiveRecursively( true );
		myGT.enabled = true;
		Color color = myGT.color;
		color.a = 0.0f;
		myGT.color = color;
		StartCoroutine( "DoFadeOut" );
	}

	public virtual System.Collections.IEnumerator DoFadeOut()
	{
		float percent = 0.0f;
		float startTime = Time.time;
		Color color;
		while( percent < 1.0f )
		{
			percent = ( Time.time - startTime ) / fadeTime;
			color = myGT.color;
			color.a = Mathf.Lerp( 0.0f, 0.5f, percent );
			myGT.color = color;
			yield return null;
		}
		color = myGT.color;
		color.a = 0.5f;
		// The overlay stays enabled and active at half alpha, so it keeps covering the screen
		// until FadeIn is called.
		myGT.color = color;
	}

	private GUITexture myGT;
	private GameObject myGO;
	private bool inited;
	public float fadeTime = 0.2f;
}
