/*
 * Opens the linked overlay popup with this component's key, title, description and oneTime flag
 * when Unity first calls Start.
 */
using UnityEngine;

public class OverlayPopupOpenOnStart : MonoBehaviour
{
	public string key;
	public string title;
	public string description;
	public OverlayPopup overlayPopup;
	public bool oneTime = true;

    void Start() {
		overlayPopup.OpenWithTitle(key, title, description, oneTime);
    }
}
