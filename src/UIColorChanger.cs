using UnityEngine;

/// <summary>
/// Tints every widget under it with one colour.
/// </summary>
public class UIColorChanger : MonoBehaviour
{
	private Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set
		{
			mColor = value;
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
				widget.color = value;
		}
	}
}
