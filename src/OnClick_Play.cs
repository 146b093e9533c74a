/*
 * Labels the play button NEW GAME or CONTINUE from profile slot 1 and, on click, fills the game
 * session for story mode and loads the next scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnClick_Play : MonoBehaviour {

	public float delay = 0.3f;	
	
	public void Start () {
		Screen.showCursor = true;
		Screen.lockCursor = false;		

		UILabel buttonText = GetComponentInChildren<UILabel>();
		
		PlayerProfile.LoadProfile(1);
		
		// A missing profile (index 0) or one at match 0 with no playthroughs counts as a new game.
		if(PlayerProfile.profileIndex==0 || (PlayerProfile.currentMatch==0 && PlayerProfile.playthroughs==0))
			buttonText.text = "NEW GAME";
		else
			buttonText.text = "CONTINUE";
	}
	
	public IEnumerator OnClick () {
		AnalyticsWrapper.instance.RecordEvent("StartedStory", "MainMenu");
		
		yield return new WaitForSeconds(delay);

		//load the current profile
		PlayerProfile.LoadProfile(1);
		
		//if no profile exists yet, create one
		if(PlayerProfile.profileIndex==0) {	
			// The new profile is reloaded so the fields read below come from it.
			PlayerProfile.CreateProfile(1, "CHAR", Difficulty.HARD);
			PlayerProfile.LoadProfile(1);
		}		
		
		int currentMatch = PlayerProfile.currentMatch;
		Debug.Log("Profile currentMatch is " + currentMatch);
			
		// Past the last opponent, no opponent or stage is set and the session keeps its earlier
		// values.
		if(currentMatch < GLO.NUM_OPPONENTS) {
			string currentOpponent = BeastBoxingInfo.Instance.matchCharacters[currentMatch];
			
			//set the current opponent
			GameSession.nextOpponentName = currentOpponent;		
		}
		
		//create game session
		if(currentMatch < GLO.NUM_OPPONENTS) {
			GameSession.activeProfileIndex = 1;
			GameSession.fightType = GameType.STORY;
			GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[currentMatch];
			GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[currentMatch];
		}
		
		// A fresh game starts the tutorial at index 0 and goes through the intro; every other
		// profile goes straight to scene select.
		if(currentMatch==0 && PlayerProfile.playthroughs == 0) {
			GameSession.currentTutorialIndex = 0;
			GameSession.autoLoadIntermission = true;
			Application.LoadLevel(GLO.introLevel);
		}
		else
			Application.LoadLevel(GLO.sceneSelectLevel);
	}
}
