using UnityEngine;

/// <summary>
/// Sizes a GUIText's font for the screen: its design size times the vertical pixel scale.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class ScaledText : MonoBehaviour
{
	public int designFontSize = 16;

	void Start()
	{
		ForceUpdate();
	}

	public void ForceUpdate()
	{
		guiText.fontSize = Mathf.RoundToInt(designFontSize * S.GetPixelScale().y);
	}
}
