/*
 * Configures a heavy-type Opponent that logs when Init runs, sets its stats, exposes six attack
 * sequences and one counter sequence, and overrides the special move with an empty body.
 */
using UnityEngine;

[System.Serializable]
public class HardTurkeyPilgrim : Opponent {
	
	/// <summary>
	/// Indexes 0 to 5; in the fifth sequence, index 4, the cue-prefixed uppercut is followed by two
	/// jabs rather than by the same move.
	/// </summary>
	private string[] comboArray = new string[6] {
	"jab-left,jab-right,jab-left,hook-right",
	"cuejab-right,jab-right,jab-right,hook-left",
	"jab-right,hook-right,jab-left",
	"cuejab-right,jab-right,uppercut-left,jab-left",
	"cueuppercut-left,jab-right,jab-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-right,jab-left,hook-right" 
	};
	
	public override void Init() {
		// Writes a line to the Unity console on every Init call.
		Debug.Log("NormalTurkeyPilgrim Init");
		animationFolder = "TypeHeavy";
		idleCycleMax = 1;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 300;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 5.0f;
		hookDamage = 8.0f;
		uppercutDamage = 12.0f;	
		specialDamage = 80;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.3f;
		blockChance = 0.1f;		
		dodgeChance = 0.8f;
		jabAfterDodgeChance = 0.8f;
		jabStartsComboChance = 0.2f;		
		counterLikelihood = 0.8f;
		
		hitsBeforeDefensive = 4;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.3f;
		hookSpeed = 1.3f;
		uppercutSpeed = 1.3f;
		damageSpeed = 1f;		
		cueSpeed = 1;
		hookCueSpeed = 1;
		uppercutCueSpeed = 1;
		idleSpeed = 1;	
		specialAttackSpeed = 1;
		knockdownSpeed = 1f;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
	
	/// <summary>
	/// The empty body means a call with any argument, null included, returns without acting.
	/// </summary>
	public override void doSpecialMove(EnemyController enemyController) { /*HardTurkeyPilgrim doen't have special attack*/}
}
