[System.Serializable]
public enum MenuState
{
    /// <summary>
    /// ProfileSelect is zero, so an unassigned field starts there.
    /// </summary>
    ProfileSelect = 0,
    NewGame = 1,
    DeleteConfirm = 2,
    Animating = 3,
}
