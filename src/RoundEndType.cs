/// <summary>
/// Three serializable ways a round can end, numbered from zero, so PlayerWon is the default.
/// </summary>
[System.Serializable]
public enum RoundEndType
{
    PlayerWon = 0,
    EnemyWon = 1,
    Timeout = 2,
}
