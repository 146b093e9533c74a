using UnityEngine;

/// <summary>
/// Shows the mouse in menus and hides it during the fight.
/// </summary>
public class MouseHider : MonoBehaviour
{
	public static void ShowMouse(bool show)
	{
		Screen.showCursor = show;
	}
}
