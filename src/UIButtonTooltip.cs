using System;
using UnityEngine;

/// <summary>
/// Simple tooltip script that shows a string of text when the object is hovered over.
/// </summary>

[AddComponentMenu("NGUI/Extensions/UIButtonTooltip")]
public class UIButtonTooltip : MonoBehaviour
{
	//Inspector properties

	/// <summary>
	/// String to display as a tip.
	/// </summary>
	public string text;

	/// <summary>
	/// Hides and shows a tip based on the show parameter.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show the tooltip text.</param>
	void OnTooltip (bool show)
	{
        // A null or empty text hides the tooltip rather than showing an empty box.
        if (show && !string.IsNullOrEmpty(text))
        {
        	UITooltip.ShowText(text);
        }
        else
        {
        	// Passing null clears any tooltip currently on screen.
        	UITooltip.ShowText(null);
        }
	}
}
