/*
 * Shows the training buttons and, during a first playthrough, locks those past the current match.
 * Selecting an allowed button records its number for the tutorial level, shows a fader and loads
 * that level after half a second.
 */
using UnityEngine;
using System.Collections;

public class TrainingMenu : MonoBehaviour {
	
	public GameObject[] trainingButtons;
	public GameObject fader;
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerProfile.playthroughs==0)
		{
			// Buttons from currentMatch+1 through index 9 are locked, e.g. currentMatch 3 locks 4
			// to 9, so trainingButtons needs at least ten entries.
			for(int i=PlayerProfile.currentMatch+1;i<=9;i++)
			{
				trainingButtons[i].GetComponent<UIButton>().isEnabled = false;
				trainingButtons[i].GetComponentInChildren<UILabel>().text = "???";
			}
		}
	}
	
	IEnumerator OnTrainingSelected(GameObject go)
	{
		// Each button's name must be a plain integer equal to its training number.
		int trainingNumber = int.Parse(go.name);
		
		if(PlayerProfile.playthroughs==0 && trainingNumber > PlayerProfile.currentMatch)
		{
			// bail out on press
		}
		else
		{
			GameSession.currentTutorialIndex = trainingNumber;
			NGUITools.SetActive(fader,true);
			// Real time is used so the wait still ends when the time scale is zero.
			float endTime = Time.realtimeSinceStartup+0.5f;
			while(Time.realtimeSinceStartup<endTime)
			{
				yield return null;
			}
			Application.LoadLevel(GLO.tutorialLevel);
		}
	}
}
