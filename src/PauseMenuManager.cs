/*
 * Opens the pause menu from the back input or Escape, pausing the game, showing the mouse and
 * playing a sound; Unpause reverses each of these steps.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenuManager : MonoBehaviour {
	public GameState gameState;
	public AudioClip pauseOnSound;
	public AudioClip pauseOffSound;

	public GameObject inGameUIPanel;
	public GameObject pausePanel;
	public GameObject pauseButton;
	
	private bool paused = false;

	public MouseHider mouseHider;

	public void Pause() {
		gameState.PauseGame();
		
		MouseHider.ShowMouse(true);
		
		NGUITools.PlaySound(pauseOnSound);
		NGUITools.SetActive(pausePanel, true);
		paused = true;
	}	
	
	public void Unpause() {
		MouseHider.ShowMouse(false);
		
		gameState.UnpauseGame();
		
		NGUITools.PlaySound(pauseOffSound);
		NGUITools.SetActive(pausePanel, false);
		paused = false;
	}	
	
	public void Update () {
		// Pausing needs the pause button active plus either the in-game UI or the pause panel, and
		// the paused flag keeps a repeat press from pausing twice.
		if((inGameUIPanel.active || pausePanel.active) && pauseButton.active)
			if(cInput.GetKeyDown("Menu BACK") || Input.GetKeyDown(KeyCode.Escape))
				if(!paused)
					Pause();
	}
}
