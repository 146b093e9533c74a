/*
 * Displays one opponent slot on a loading screen. SetCharacter or SetUnknown picks the portrait
 * sprite, and the two coroutines reveal a highlight or a bypass overlay, each with an optional
 * sound. The timing argument delays each reveal, so cells started together can appear one after
 * another.
 */
using UnityEngine;
using System.Collections;

public class EnemyLoadingCell : MonoBehaviour 
{
	public GameObject bypassOverlay;
	public GameObject selectedHighlight;
	
	public UISprite characterSprite;
	
	public void SetCharacter(string name)
	{
		characterSprite.spriteName = name;
	}
	
	public IEnumerator SetSelected(float timing,AudioClip clip)
	{
		yield return new WaitForSeconds(timing);
		NGUITools.SetActive(selectedHighlight,true);
		
		// Resetting the scale to the tween's start value before enabling it makes the scale-up
		// replay from the beginning.
		selectedHighlight.transform.localScale = selectedHighlight.GetComponent<TweenScale>().from;
		selectedHighlight.GetComponent<TweenScale>().enabled = true;
		
		if(clip!=null)
		{
			NGUITools.PlaySound(clip);
		}
	}
	
	public void SetUnknown()
	{
		characterSprite.spriteName = "Questionmark";
	}
		
	public IEnumerator SetBypassed(float timing,AudioClip clip)
	{
		// Unlike SetSelected, this shows the overlay at once; only its fade tween waits for the
		// delay.
		NGUITools.SetActive(bypassOverlay,true);
		yield return new WaitForSeconds(timing);
		
		bypassOverlay.GetComponent<TweenAlpha>().enabled = true;
		
		if(clip!=null)
		{
			NGUITools.PlaySound(clip);
		}
	}

}
