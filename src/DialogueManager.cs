/*
 * Pairs a dialogue message with charIndex and spriteIndex in one value type.
 */
using UnityEngine;

public struct DialogueItem{
	public int charIndex;
	public int spriteIndex;
	public string message;
}
