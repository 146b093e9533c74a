/*
 * Holds tutorial data: a TutorialSequence asset has an ordered array of TutorialStep entries, each
 * naming an exercise type with its message, instructions and sprite name, plus the sequence's
 * sound, title and character model name.
 */
using UnityEngine;

[System.Serializable]
public class TutorialStep
{
	public enum StepType
	{
		showMessage,
		doJabWakeup,
		doJabTraining,
		doDodgeTraining,
		doHookTraining,
		doUppercutTraining,
		doBlockTraining,
		doCounterPunchTraining,
		doCounterPunchDefenseTraining,
		doOneTwoComboTraining,
		doJabHookComboTraining,
		doFatigueTraining,
		doFastJabTraining,
		doComboRhythmTraining,
		doEnemyDefensiveTraining,
		doEnemyLearningTraining,
		doJabInterruptTraining,
		doLeadHandTraining,
		doGuardMeterTraining,
		doRangeTraining,
		doOnFireTraining,
		doAccuracyTraining,
		doBlockAcrossRangeTraining,
		doHeavyBreaksBlockTraining,
		doStaggerTraining,
		// Exercises the enemy checks for that no sequence uses yet.
		BLOCK_SIDE,
		COUNTER_1,
		COUNTER_2,
		COUNTER_3,
		APPROACH,
		MOVEMENT_1
	};
	
	public StepType type;
	public string message = string.Empty;
	
	public string instructions = string.Empty;
	public string spriteName = string.Empty;

	/// <summary>
	/// A step of type showMessage with message "Hi" and no other strings gives "showMessage | Msg:
	/// Hi | Instr:  | Sprite: ".
	/// </summary>
	public override string ToString ()
	{
		return type.ToString()+" | Msg: "+message+" | Instr: "+instructions+" | Sprite: "+spriteName;
	}
}

/// <summary>
/// A ScriptableObject, so each sequence is stored as an asset.
/// </summary>
public class TutorialSequence : ScriptableObject {
	public TutorialStep[] steps;
	public AudioClip characterHeySound;
	public string title = "Tips";
	public string characterModel = "Pig";
}
