/// <summary>
/// Three serializable fade directions; None is zero, so an unassigned FadeDirection is None.
/// </summary>
[System.Serializable]
public enum FadeDirection
{
    None = 0,
    In = 1,
    Out = 2,
}
