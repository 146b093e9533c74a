using UnityEngine;

/// <summary>
/// Sends a message to the target when the checkbox is checked, and optionally when it is unchecked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Message")]
public class UICheckboxMessage : MonoBehaviour
{
	public GameObject target;
	public string message;
	public bool sendInactiveMessage = true;

	void OnActivate(bool isActive)
	{
		if (target != null)
		{
			// The message string is sent as the argument, so one receiver can tell several
			// checkboxes apart.
			if (isActive)
			{
				target.SendMessage("OnCheckboxActive", message, SendMessageOptions.DontRequireReceiver);
			}
			else if(sendInactiveMessage)
			{
				// Unchecking is reported only when sendInactiveMessage is set.
				target.SendMessage("OnCheckboxInactive", message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
