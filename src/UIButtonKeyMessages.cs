using UnityEngine;

/// <summary>
/// Simple example script of how a button can be hooked up to send a message when it gets pressed.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Key Messages")]
[RequireComponent(typeof(Collider))]
public class UIButtonKeyMessages : MonoBehaviour
{
	//Inpsector properties

	/// <summary>
	/// Target for the OnKey messages.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Message to send on a Up button key.
	/// </summary>
	public string messageOnUp;

	/// <summary>
	/// Message to send on a Down button key.
	/// </summary>
	public string messageOnDown;
	
	/// <summary>
	/// Message to send on a Left button key.
	/// </summary>
	public string messageOnLeft;
	
	/// <summary>
	/// Message to send on a Right button key.
	/// </summary>
	public string messageOnRight;

	/// <summary>
	/// Sends out a message based on the key that was pressed while this component is enabled and its object active.
	/// </summary>
	/// <param name="key">The input we are receiving.  This is determined by the selection.</param>
	void OnKey (KeyCode key)
	{
	    // Messages can reach a disabled component or an inactive object, so both are checked
	    // before any key is handled.
	    if (enabled && gameObject.active)
	    {
		// Keys other than the four arrows fall through and send nothing.
		switch (key)
			{
			//Called the move right message
		    case KeyCode.RightArrow:
				if (target != null)
				{
				    // DontRequireReceiver means a missing handler on the target is silently
				    // ignored instead of logging an error.
				    target.SendMessage(messageOnRight, SendMessageOptions.DontRequireReceiver);
				}
				break;
			//Called the move left message
		    case KeyCode.LeftArrow:
				if (target != null)
				{
				    target.SendMessage(messageOnLeft, SendMessageOptions.DontRequireReceiver);
				}
				break;
			//Called the move up message
		    case KeyCode.UpArrow:
				if (target != null)
				{
				    target.SendMessage(messageOnUp, SendMessageOptions.DontRequireReceiver);
				}
				break;
			//Called the move down message
		    case KeyCode.DownArrow:
				if (target != null)
				{
				    target.SendMessage(messageOnDown, SendMessageOptions.DontRequireReceiver);
				}
				break;
            }
        }
    }
}
