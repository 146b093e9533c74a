/// <summary>
/// Values start at 1, so an unset BelongsTo of 0 matches neither member.
/// </summary>
public enum BelongsTo { Player = 1, Opponent = 2 };
