using UnityEngine;

/// <summary>
/// Owns the fight's time scale: 0 pauses, 0.5 is the KO slow motion, 1 is normal.
/// </summary>
public class FightDirector : MonoBehaviour
{
	/// <summary>
	/// While set, only a forced change goes through.
	/// </summary>
	public bool blockTimeScaleChanges = false;

	public void ScaleTime(float scale, bool force)
	{
		if (blockTimeScaleChanges && !force)
			return;
		Time.timeScale = scale;
	}
}
