/*
 * Waits for a key to be pressed and then released, hides the prompt label, plays the chosen clip
 * on another animation and then removes this component.
 */
using UnityEngine;
using System.Collections;

public class PressAnyKey : MonoBehaviour 
{
	public Animation animationToTrigger;
	public string clipName;
	public UILabel pressAnyKeyLabel;
	
	private bool triggered;
	private bool keyWasDown;
	
	// Update is called once per frame
	void Update () {
		// keyWasDown never resets, so Trigger starts on every frame after the release until the
		// component is destroyed. The triggered flag lets only the first start act.
		if(Input.anyKey)
		{
			keyWasDown = true;
		}
		else if(keyWasDown)
		{
			StartCoroutine(Trigger());
		}
	}
	
	private IEnumerator Trigger()
	{
		if(!triggered)
		{
			triggered = true;
			pressAnyKeyLabel.enabled = false;
			yield return null;
			ActiveAnimation.Play(animationToTrigger, clipName,
				AnimationOrTween.Direction.Forward,
				AnimationOrTween.EnableCondition.EnableThenPlay,
				AnimationOrTween.DisableCondition.DoNotDisable);
			Destroy (this);
		}
	}
}
