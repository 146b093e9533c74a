/// <summary>
/// Serialized as integers, so inserting a member shifts later stored behaviours.
/// </summary>
[System.Serializable]
public enum MoveMode
{
    TowardsPlayer = 0,
    Defense = 1,
    BackingOff = 2,
    Returning = 3,
    Still = 4
}
