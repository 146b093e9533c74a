/*
 * On click, the full game waits delay seconds and loads the challenge level; otherwise a demo-only
 * overlay appears at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnClick_Endless : MonoBehaviour {

	public float delay = 0.3f;
	
	public GameObject demoOnlyOverlay;
	
	public IEnumerator OnClick () {
		if(GLO.GAME_FULL) {
			yield return new WaitForSeconds(delay);
			Application.LoadLevel(GLO.challengeLevel);
		}
		else
			NGUITools.SetActive(demoOnlyOverlay, true);
	}
}
