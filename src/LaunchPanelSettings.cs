/*
 * On Start, sets the listed objects active, then inactive; an object in both lists ends inactive
 * because disabling runs second.
 */
using UnityEngine;

[System.Serializable]
public class LaunchPanelSettings : MonoBehaviour {
	public GameObject[] enabledOnStart = new GameObject[0];
	public GameObject[] disabledOnStart = new GameObject[0];

	public void Start () {
		foreach (GameObject go in enabledOnStart) {
			NGUITools.SetActive(go, true);
		}
		
		foreach (GameObject go in disabledOnStart) {
			NGUITools.SetActive(go, false);
		}
	}
	
	public void Update () {
	}
}
