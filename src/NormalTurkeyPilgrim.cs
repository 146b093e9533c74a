/*
 * Configures a heavy-type Opponent that logs on Init, sets stats with dodge and counter chances of
 * 0.8, exposes its attack and counter sequences, and overrides the special move with an empty
 * body.
 */
using UnityEngine;

[System.Serializable]
public class NormalTurkeyPilgrim : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; each cue token precedes the same move, and entry 4 is the special token
	/// alone.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-left,jab-left,jab-right,jab-left,hook-right",
	"jab-right,jab-right,hook-left",
	"cuejab-right,jab-right,hook-right,jab-left",
	"cuejab-right,jab-right,uppercut-left,jab-left",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-right,jab-right,jab-left" 
	};
	
	public override void Init() {
		// Writes this message to the Unity console on every Init call.
		Debug.Log("NormalTurkeyPilgrim Init");
		animationFolder = "TypeHeavy";
		idleCycleMax = 1;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 250;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 4.0f;
		hookDamage = 7.0f;
		uppercutDamage = 12.0f;	
		specialDamage = 25;
		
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
		
		// 5 is the largest value set for this field in these classes.
		hitsBeforeDefensive = 5;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.1f;
		hookSpeed = 1.1f;
		uppercutSpeed = 1.1f;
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
	/// Empty override: any call returns at once without acting.
	/// </summary>
	public override void doSpecialMove(EnemyController enemyController) { /*NormalTurkeyPilgrim doen't have special attack*/}
}
