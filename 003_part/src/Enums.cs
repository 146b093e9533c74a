using UnityEngine;

public delegate void UIAnimCallback(string animName);
public delegate float EaseFunction(float fromValue, float toValue, float percent);

public enum TouchType{Unknown, Tap, Drag, Hold}
public enum TouchPhasesAccepted{None, BeganOnly, EndedOnly, All}
public enum GHNetworkMode{Disconnected, Host, Searching, Client, Busy};
/// <summary>
/// Values step by 100, leaving room for orders between layers.
/// </summary>
public enum DrawLayer { Background = 0, Foreground = 100, UIBackground = 200, UIForegroundUnderlay = 300, UIForeground = 400, UIOverlayBackground = 500, UIOverlayForeground = 600 }
/// <summary>
/// Numbering starts at 1 here and in Difficulty, so default 0 matches no member.
/// </summary>
public enum GameType { Career = 1, Rematch, Endless, Multiplayer }
public enum Difficulty { Easy = 1, Normal, Hard }
public enum StoreItemType {Upgrade, Powerup}
/// <summary>
/// Numbers match ActionType's directional punches, so casts between them keep meaning.
/// </summary>
public enum PlayerActionType{JabLeft = 5, JabRight = 6, UppercutLeft = 7, UppercutRight = 8, HookLeft = 9, HookRight = 10}
public enum LeaderboardTimeFilter { AllTime, Day, Week }
