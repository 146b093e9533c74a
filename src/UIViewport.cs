using UnityEngine;

/// <summary>
/// Attaching this camera will make an orthographic camera stretch so that its top left and bottom right corners are projected
/// exactly onto the objects set in the inspector. This comes in handy if you want to make one of your cameras to show only a part
/// of the screen (for example cast to a TV, or display an overview map).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;			// Camera viewing the source of the viewport
	public Transform topLeft;			// Object whose screen position will be used as the camera's top-left corner
	public Transform bottomRight;		// Object whose screen position will be used as the camera's bottom-right corner
	public float fullSize = 1f;			// Orthographic size to apply when the viewport has a size of 1.

	Camera mCam;

	/// <summary>
	/// Grab the camera singleton and make sure we have all required parameters.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Move the camera so that it's projected corners will line up with the specified game objects.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 min = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 max = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so x comes from the top-left object and y from the
			// bottom-right one. On a 1000x500 screen, corners at (100,400) and (300,200) give the
			// rect (0.1, 0.4, 0.2, 0.4).
			Rect rect = new Rect(min.x / Screen.width, max.y / Screen.height,
				(max.x - min.x) / Screen.width, (min.y - max.y) / Screen.height);

			// Orthographic size follows the viewport's height fraction, so fullSize 1 and height
			// 0.4 give 0.4.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
