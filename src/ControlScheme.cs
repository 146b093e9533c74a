/// <summary>
/// Four serializable control schemes with explicit values, so each member's stored number stays
/// fixed.
/// </summary>
[System.Serializable]
public enum ControlScheme
{
    DodgeAccel = 0,
    DodgeTrigger = 1,
    DodgeTriggerAccel = 2,
	MoveAccel = 3,
}
