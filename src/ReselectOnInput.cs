using UnityEngine;

/// <summary>
/// Put on a button: when a key is pressed and nothing is selected, this button takes the
/// selection back, so the keyboard can always reach it.
/// </summary>
public class ReselectOnInput : MonoBehaviour
{
	void Update()
	{
		if (Input.anyKeyDown && UICamera.selectedObject == null)
			UICamera.selectedObject = gameObject;
	}
}
