using UnityEngine;

/// <summary>
/// Dynamically updates the targets' UIButtonKeys links to point at this button when it is selected.
/// </summary>

[RequireComponent(typeof(UIButtonKeys))]
[AddComponentMenu("NGUI/Extensions/Button Keys - Update When Selected")]
public class UIButtonKeysUpdateWhenSelected : MonoBehaviour
{
	/// <summary>
	/// Which link on each target gets pointed back at this button.
	/// </summary>
	public Direction direction;
	
	/// <summary>
	/// Every entry must be non-null; a null entry throws in the loops below.
	/// </summary>
	public UIButtonKeys[] targets;

	/// <summary>
	/// Used to determine which direction in the UIButtonsKeys to be updated when the UIButtonKey is selected.
	/// </summary>
	public enum Direction
	{
		Up,
		Down,
		Left,
		Right
	}

    /// <summary>
    /// When the UIButtonKey is selected, update the designated UIButtonKey targets.
    /// </summary>
	void OnSelect ()
	{
		
		// Only the one link named by direction is rewritten on each target, so the targets return
		// to whichever button was last selected for that direction.
		switch(direction)
		{
			//Determines which UIButtonKeys are going to have this button as being a part of it's Up travel path
		case Direction.Up:
			foreach (UIButtonKeys target in targets)
			{
				// This component requires UIButtonKeys, so GetComponent always finds one here.
				target.selectOnUp = GetComponent<UIButtonKeys>();
			}
			break;
			//Determines which UIButtonKeys are going to have this button as being a part of it's Down travel path
		case Direction.Down:
			foreach (UIButtonKeys target in targets)
			{
				target.selectOnDown = GetComponent<UIButtonKeys>();
			}
			break;
			//Determines which UIButtonKeys are going to have this button as being a part of it's Left travel path
		case Direction.Left:
			foreach (UIButtonKeys target in targets)
			{
				target.selectOnLeft = GetComponent<UIButtonKeys>();
			}
			break;
			//Determines which UIButtonKeys are going to have this button as being a part of it's Right travel path
		case Direction.Right:
			foreach (UIButtonKeys target in targets)
			{
				target.selectOnRight = GetComponent<UIButtonKeys>();
			}
			break;
		}	
	}
	
}
