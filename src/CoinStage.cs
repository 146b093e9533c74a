/// <summary>
/// Unallocated is 0, the default for an unset stage.
/// </summary>
public enum CoinStage {
	Unallocated,
	Flying,	// This means that a toss against an opponent is currently in progress
	Resting, // Tossed into your territory and awaiting pickup
	Fading, // Picked up and hammered, about to fade away and give you the points
	Pickup // picked up by the user and waiting on a smash hit
}
