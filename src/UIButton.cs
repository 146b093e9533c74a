using UnityEngine;

/// <summary>
/// Button is a simple extension of the UIButtonColor, exposing an 'isEnabled' member.
/// If it is disabled, it is tinted with 'disabledColor' (grey by default).
/// The rest of the work is handled in UIButtonColor (otherwise, we'd have to do some really fugly things to handle
/// the graphical rendering of the buttons in addition to the disable, because this code does not add an update loop.)
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;
	
	protected override void OnEnable ()
	{
		// A disabled button skips the base setup and jumps straight to disabledColor.
		if (isEnabled) base.OnEnable();
		else UpdateColor(false, true);
	}

	/// <summary>
	/// Hover and press are ignored while disabled, so the grey tint is not replaced.
	/// </summary>
	protected override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}
	
	/// <summary>
	/// Whether the collider is enabled and the widget can be interacted with.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			// A missing collider counts as disabled, and the setter then does nothing.
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (!col) return;
			
			// The colour only changes when the enabled state actually flips.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}
	
	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Immediate mode sets the final colour at once and stops the 0.15s tween.
			if (immediate)
			{
				tc.color = c;
				tc.enabled = false;
			}
		}
	}
}
