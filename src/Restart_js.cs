/*
 * Hides a GUI text at start and reloads "Main (JS)" when clicked.
 */
using UnityEngine;

public class Restart_js : MonoBehaviour {
	public GUIText resetText;
	
	public virtual void Start ()
	{
		resetText.enabled = false;
	}
	public virtual void OnMouseDown ()
	{
		Application.LoadLevel ("Main (JS)");
	}
}
