/*
 * Declares a MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class OnClick_ToggleMusic : MonoBehaviour {
	public void Start () {

	}
	
	public void Update () {
	
	}
}
