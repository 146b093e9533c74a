/*
 * Sets up a heavy-type Opponent with the largest health value in these classes, exposes its attack
 * and counter sequences, and replaces the special move with a method that does nothing.
 */
using UnityEngine;

[System.Serializable]
public class HardZombiePig : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; the one cue token, in entry 2, precedes the same left hook.
	/// </summary>
	private string[] comboArray = new string[5] {
	"jab-left,jab-right,jab-left",
	"jab-right,jab-right",
	"hook-right,cuehook-left,hook-left,jab-left",
	"jab-left,jab-left,uppercut-left",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-right,jab-left" 
	};
	
	public override void Init() {
		Debug.Log("NormalTurkeyPilgrim Init");
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		
		moveSpeed = 10;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 672;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 9.8f;
		hookDamage = 21;
		uppercutDamage = 30.8f;	
		specialDamage = 14;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.1f;
		// Both chances sit at the ends of the 0 to 1 range the other classes use: blocking at 1
		// and dodging at 0.
		blockChance = 1;		
		dodgeChance = 0;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;		
		counterLikelihood = 0.84f;
		
		hitsBeforeDefensive = 2;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.26f;
		hookSpeed = 1.54f;
		uppercutSpeed = 1.54f;
		damageSpeed = 1f;		
		cueSpeed = 2.1f;
		hookCueSpeed = 2.1f;
		uppercutCueSpeed = 2.1f;
		idleSpeed = 1.4f;	
		specialAttackSpeed = 1.4f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
	
	/// <summary>
	/// Empty override: calling it with any argument, null included, has no effect.
	/// </summary>
	public override void doSpecialMove(EnemyController enemyController) { /*HardZombiePig doen't have special attack*/}
}
