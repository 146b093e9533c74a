/*
 * Shows the title of the current match's desktop tutorial when the session flags a new tutorial;
 * otherwise the popup hides itself.
 */
using UnityEngine;

[System.Serializable]
public class NewTutorialPopup : MonoBehaviour {
	public UILabel tutorialName;

	public void Start () {
		PlayerProfile.LoadProfile(1);
		if(GameSession.showNewTutorialPopup) {
			string path = "TutorialSequences/TutorialSequence-Desktop-"+PlayerProfile.currentMatch;
			TutorialSequence t = (TutorialSequence)Resources.Load(path, typeof(TutorialSequence));
			if(t) {
				tutorialName.text = t.title;
			}
		}
		else
			NGUITools.SetActive(gameObject, false);
	}
	
	public void OnDismissed() {
		// Clearing the flag keeps the popup hidden on its next Start.
		GameSession.showNewTutorialPopup = false;
	}
}
