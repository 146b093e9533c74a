using UnityEngine;

public class AnimateUVOffset : MonoBehaviour {
	public UITexture uiTexture;
	public Vector2 moveSpeed = Vector2.zero;
	// Update is called once per frame
	void Update () {
		// Offset grows with total elapsed time, so the texture scrolls continuously while its size
		// stays fixed.
		uiTexture.uvRect = new Rect(moveSpeed.x*Time.time,moveSpeed.y*Time.time,
				uiTexture.uvRect.width,uiTexture.uvRect.height);
	}
}
