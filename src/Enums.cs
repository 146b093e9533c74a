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
/// The other names are the ones callers use for the same types: every career fight (story, title
/// bout, the fight after a lesson) is Career, and the endless challenge is Endless.
/// </summary>
public enum GameType { Career = 1, Rematch, Endless, Multiplayer,
	STORY = Career, TITLE_BOUT = Career, Path = Career, Regular = Career, Story = Career, STORY_MODE = Career, KO_MODE = Career, QUICK = Career,
	Challenge = Endless, EndlessMode = Endless, ENDLESS = Endless }
/// <summary>
/// Hard is what the menus call "Normal" and Normal what they call "Easier"; the other names
/// are the callers' names for the same levels.
/// </summary>
public enum Difficulty { Easy = 1, Normal, Hard,
	EASY = Easy, NORMAL = Normal, MEDIUM = Normal, HARD = Hard, NewGamePlus = Hard, Extreme = Hard, OUTRAGEOUS = Hard }
public enum StoreItemType {Upgrade, Powerup}
/// <summary>
/// Numbers match ActionType's directional punches, so casts between them keep meaning.
/// </summary>
public enum PlayerActionType{JabLeft = 5, JabRight = 6, UppercutLeft = 7, UppercutRight = 8, HookLeft = 9, HookRight = 10}
public enum LeaderboardTimeFilter { AllTime, Day, Week }
