using UnityEngine;

/// <summary>
/// Attach this script to a checkbox to send custom messages when it's selected
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Select Message")]
public class UICheckboxSelectMessage : MonoBehaviour
{
	public GameObject target;
	public string message;
	public bool sendInactiveMessage = true;

	/// <summary>
	/// Hovering over it reports the same message as being selected, so receivers treat hover and
	/// selection alike.
	/// </summary>
	void OnHover(bool isOver)
	{
		if (isOver && target != null)
		{
			target.SendMessage("OnCheckboxSelected", message, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnSelect(bool isActive)
	{
		if (target != null)
		{
			if (isActive)
			{
				target.SendMessage("OnCheckboxSelected", message, SendMessageOptions.DontRequireReceiver);
			}
			else if(sendInactiveMessage)
			{
				// Losing selection is reported only when sendInactiveMessage is set.
				target.SendMessage("OnCheckboxDeselected", message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
