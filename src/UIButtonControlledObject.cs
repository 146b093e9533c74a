using System;
using UnityEngine;

/// <summary>
/// Extension button allowing you to set an object target to be activated/deactivated from a button.   Like a tab functionality. 
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Controlled Object")]
public class UIButtonControlledObject : MonoBehaviour
{
	//Inspector Properties

	/// <summary>
	/// A potential target for the specified button object.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Use to determine whether to set the target active true/false
	/// </summary>
	public bool setActive = true;

	void OnClick ()
	{
		// With no target assigned the click does nothing.
		if (target != null)
		{
			// The same button either shows or hides the target, never toggles it; use two buttons
			// for tab-like switching.
			NGUITools.SetActive (target, setActive);
		}
	}

}
