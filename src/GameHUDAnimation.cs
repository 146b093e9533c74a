using UnityEngine;

/// <summary>
/// Plays the fight HUD's clips the way NGUI's ActiveAnimation does.
/// </summary>
public class GameHUDAnimation
{
	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
	{
		return ActiveAnimation.Play(anim, clipName, playDirection);
	}

	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection,
		AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		return ActiveAnimation.Play(anim, clipName, playDirection, enableBeforePlay, disableCondition);
	}
}
