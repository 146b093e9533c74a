/*
 * Resets the time scale to normal speed when the menu starts.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	public void Start () {
		Time.timeScale = 1;
	}
	
	public void Update () {
	
	}
}
