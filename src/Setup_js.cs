/*
 * At start, binds named actions to keys through cInput. Left, Right, Up and Down each get two
 * keys, Pause is bound to P, Shoot to Space, and the joystick x-axis halves are bound too. A
 * Horizontal axis is then built from the Left and Right actions set above.
 */
using UnityEngine;

public class Setup_js : MonoBehaviour {
	public virtual void Start ()
	{
		cInput.SetKey("Pause", "P");
		
		cInput.SetKey("Left","A", "LeftArrow");
		cInput.SetKey("Right", "D", Keys.RightArrow);
		cInput.SetKey("Up","W", Keys.UpArrow);
		cInput.SetKey("Down","S", Keys.DownArrow);
		cInput.SetKey("Shoot", Keys.Space);
		cInput.SetKey("JoystickLeft", Keys.Joy1Axis1Negative);
		cInput.SetKey("JoystickRight", Keys.Joy1Axis1Positive);

		cInput.SetAxis("Horizontal", "Left", "Right");
	}
}
