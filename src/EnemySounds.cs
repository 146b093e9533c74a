/*
 * Holds the enemy's audio clips as serialized fields, some as arrays of variants and some as
 * single clips. The two will-punch arrays start empty rather than null.
 */
using UnityEngine;

[System.Serializable]
public class EnemySounds : MonoBehaviour {

	public AudioClip[] enemyCueSounds;
	
	public AudioClip[] enemyPainSounds;
	public AudioClip[] enemyHeavyPainSounds;
	
	public AudioClip[] enemyWillPunchLightSounds = new AudioClip[0];
	public AudioClip[] enemyWillPunchHeavySounds = new AudioClip[0];
	public AudioClip enemyMissSound;
	
	public AudioClip[] enemyHitSounds;
	public AudioClip enemySpecialHitSound;
	
	public AudioClip enemyBlockSound;
	public AudioClip enemyKnockdownSound;
	public AudioClip enemyGroundHitSound;
	
	public AudioClip enemyChargeSound;
	public AudioClip enemyTauntSound;
}
