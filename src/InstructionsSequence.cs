/*
 * Steps through a series of tweened labels, one per key press, then records that the intro was
 * seen and loads the main menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstructionsSequence : MonoBehaviour {
	public UILabel[] textLabel;
	
	private int cur;
	private	bool ready = true;
	
	public void Start () {

	}
	
	public void Update () {
		if (Input.anyKeyDown) {
			StartCoroutine (OnNext ());
		}
	}
	
	public IEnumerator OnNext () {
		// ready stays cleared for the whole out-and-in transition, and after the last label it is
		// never set again, so further keys are ignored while the menu loads.
		if (!ready)
			yield break;
		
		ready = false;
		
		UITweener tween = textLabel[cur].GetComponent<UITweener> ();
		tween.Play (false);
		
		yield return new WaitForSeconds (tween.duration);
		
		if ((cur + 1) < textLabel.Length) {
			NGUITools.SetActive (textLabel[cur].gameObject, false);
			cur++;
			
			
			NGUITools.SetActive (textLabel[cur].gameObject, true);

			tween = textLabel[cur].GetComponent<UITweener> ();
			tween.Play (true);
			
			yield return new WaitForSeconds (tween.duration);

			ready = true;
		} else {
			PlayerPrefs.SetString ("DidIntro", "Yes");
			PlayerPrefs.Save();
			Application.LoadLevel(GLO.mainMenuLevel);
		}
	}

}
