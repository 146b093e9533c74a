using UnityEngine;

/// <summary>
/// Members 5 to 10 share values with PlayerActionType, so casts between them keep meaning.
/// BlockStart and BlockEnd mark the raising and lowering of a held block.
/// </summary>
public enum ActionType {None=0, Jab=1, Hook=2, Uppercut=3, Special=4, JabLeft = 5, JabRight = 6, UppercutLeft = 7, UppercutRight = 8, HookLeft = 9, HookRight = 10, DodgeLeft = 11, DodgeRight = 12, Block = 13, Idle = 14, BlockIdle = 15, BlockShock = 16, GotHitLeft = 17, GotHitRight = 18, BlockStart = 19, BlockEnd = 20}
/// <summary>
/// default(Side) is 0, which names no member.
/// </summary>
public enum Side {None = 3, Left = 1, Right = 2}
/// <summary>
/// QUICKTHINKING is the slow-motion special under the name the debug tester uses.
/// </summary>
public enum Special {None = 0, Stamina = 3, Slowmo = 4, Invincible = 5, HealthBoost = 6, HealthBoostTurkey = 7, QUICKTHINKING = Slowmo}
