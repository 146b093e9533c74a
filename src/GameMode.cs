[System.Serializable]
public enum GameMode 
{
    /// <summary>
    /// Numbering starts at one, so an unassigned GameMode holds 0, matching no member.
    /// </summary>
    Prematch = 1,
    Fight = 2,
    Intermission = 3,
    Train = 4,
    Cinematic = 5
}
