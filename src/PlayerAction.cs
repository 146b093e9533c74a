/*
 * Plain data record pairing a player action type with a float event time.
 */
using UnityEngine;

public class PlayerAction {
	public float eventTime;
	public PlayerActionType type;
}
