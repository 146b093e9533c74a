/*
 * Shows a post-match coach tip and an optional difficulty switch. Start picks one line from a text
 * resource chosen by whether the last match was won, indexing it by the clamped last match number,
 * and splits it on '|' into title and body; an out-of-range line sends the player to scene select
 * instead. The difficulty panel is offered only before the first playthrough is finished: once
 * playthroughs is above zero the button is hidden and the panel destroyed. SwitchDifficulty flips
 * the profile between HARD and NORMAL, saves it and refreshes the labels through
 * OpenDifficultyPanel.
 */
using UnityEngine;

[System.Serializable]
public class CoachTip : MonoBehaviour
{
	public UILabel coachTip;
	public UILabel coachTipTitle;
	public GameObject difficultyPanel;
	public GameObject easyDesc;
	public GameObject hardDesc;
	public UILabel changeButtonLabel;
	public UILabel currentDifficultyLabel;
	public GameObject difficultyButton;
	
	public void Start() {
		PlayerProfile.LoadProfile(1);
		
		MouseHider.ShowMouse(true);
		
		string defn = LoadDefinition(Mathf.Clamp(GameSession.lastMatch,0,GLO.NUM_OPPONENTS-1));
		if(defn!=null)
		{
			// The first part is the title and the second the body, so "Jab first|Keep moving"
			// gives title "Jab first" and tip "Keep moving"; a line with no '|' has only one part,
			// so reading defns[1] throws.
			string[] defns = defn.Split('|');
			coachTipTitle.text = defns[0];
			coachTip.text = defns[1];
		}
		else
		{
			OKPressed();
		}
		
		if(PlayerProfile.playthroughs>0) {
			NGUITools.SetActive(difficultyButton,false);
			NGUITools.Destroy(difficultyPanel);
		}
		
		UpdateDifficultyPanel();
	}
	
	public void OpenDifficultyPanel() {
		if(PlayerProfile.playthroughs>0)
			return;
		
		UICamera.selectedObject = null;
		NGUITools.SetActive(difficultyPanel,true);
		UpdateDifficultyPanel();
	}
	
	public void UpdateDifficultyPanel() {		
		// HARD is shown as "Normal" and every other value as "Easier", so the button always names
		// the opposite mode.
		if(PlayerProfile.difficulty==Difficulty.HARD) {
			hardDesc.GetComponent<UILabel>().enabled = false;
			easyDesc.GetComponent<UILabel>().enabled = true;
		
			changeButtonLabel.text = "Easier Mode";
			currentDifficultyLabel.text = "Currently: Normal";
		}
		else {
			hardDesc.GetComponent<UILabel>().enabled = true;
			easyDesc.GetComponent<UILabel>().enabled = false;
		
			changeButtonLabel.text = "Normal Mode";
			currentDifficultyLabel.text = "Currently: Easier";	
		}
	}

	public string LoadDefinition (int index) {
		TextAsset ta = null;
		if(GameSession.lastMatchWon)
		{
			ta = Resources.Load("Dialogue/CoachTips", typeof(TextAsset)) as TextAsset;
		}
		else
		{
			ta = Resources.Load("Dialogue/CoachTips-Loss", typeof(TextAsset)) as TextAsset;
		}
		
		string[] lines = ta.text.Split('\n');
		
		//check this is the actual last match now
		if(index>=0 && index<lines.Length)
		{
			return lines[index];
		}
		else
		{
			// Out of range index leaves for scene select and returns null.
			Application.LoadLevel(GLO.sceneSelectLevel);
			return null;
		}
	}
	
	public void OKPressed() {
		Application.LoadLevel(GLO.sceneSelectLevel);
	}
	
	public void SwitchDifficulty() {
		if(PlayerProfile.difficulty==Difficulty.HARD) {
			PlayerProfile.difficulty = Difficulty.NORMAL;
			// Only the move to the easier mode is recorded, tagged with the highest match reached
			// and the playthrough count.
			AnalyticsWrapper.instance.RecordEvent("ChangedToEasyMode", "OnMatch-"+PlayerProfile.highestMatch, PlayerProfile.playthroughs);
		}
		else
			PlayerProfile.difficulty = Difficulty.HARD;
		
		PlayerProfile.SaveActiveProfile();	
		OpenDifficultyPanel();
	}
}
