/*
 * Sets the camera's orthographic size to half the screen height and centres the camera, so one
 * world unit is one pixel and the world origin sits at the bottom-left.
 */
using UnityEngine;

[System.Serializable]
public class InterfaceCameraAdjustment : MonoBehaviour
{
	public virtual void Start ()
	{
		Camera myCamera = (Camera)GetComponent(typeof(Camera));
		myCamera.orthographicSize = Screen.height / 2;
		myCamera.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, (-Screen.height / 2) );

	}
}
