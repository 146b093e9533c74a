using UnityEngine;

/// <summary>
/// This adds additional 'events' capability that attaches to the UIScrollBar, not the UIButton, which isn't really
/// how it's used in NGUI.
/// </summary>
public class UIScrollBarAdditionalEvents : MonoBehaviour {
	
	public UISprite thumb;
	
	public GameObject dragFinishedTarget;
	public string dragFinishedFunctionName;
	
	void OnEnable () {
		// Without a collider the thumb gets no press events, so nothing is subscribed.
		if (thumb != null && thumb.collider != null) {
			UIEventListener.Get(thumb.gameObject).onPress += OnPressBackground;
		}
	}
	
	void OnDisable () {
		if (thumb != null) {
			UIEventListener.Get(thumb.gameObject).onPress -= OnPressBackground;
		}
	}
	
	void OnPressBackground(GameObject go, bool isPressed) {
		// Releasing the thumb is treated as the end of a drag.
		if (!isPressed) {
			if (dragFinishedTarget != null && dragFinishedFunctionName != string.Empty) {
				// DontRequireReceiver avoids an error when the target has no such method.
				dragFinishedTarget.SendMessage(dragFinishedFunctionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
