[System.Serializable]
public enum FightingRange
{
    /// <summary>
    /// Numeric order is not distance order, so avoid comparing values with less-than.
    /// </summary>
    Away = 0, 
    Inner = 1, 
    Outer = 2
}
