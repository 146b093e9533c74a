/*
 * Names two sprite sets, numbered from 1 so default 0 matches neither.
 */
using UnityEngine;

internal enum CharacterSprites { PlayerSprites = 1, PigSprites = 2 }
