/*
 * Configures a skeleton-type Opponent whose attack, cue and idle speeds are all 1; Init sets its
 * stats, the getters expose its attack and counter sequences, and the special move is overridden
 * with an empty body.
 */
using UnityEngine;

[System.Serializable]
public class NormalSkeleton : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; entry 1 is a single jab, entry 4 the special token alone, and each cue token
	/// precedes the same move.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-left,jab-left,jab-left,cuejab-right,jab-right",
	"jab-left",
	"cuehook-left,hook-left,cuehook-right,hook-right,uppercut-left",
	"cuejab-left,jab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-right,jab-right,jab-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeSkeleton";
		// Set false explicitly; Init bodies without this line leave the inherited value alone.
		specialAttackBreaksBlock = false;
		idleCycleMax = 1;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 200;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 4.0f;
		hookDamage = 7.0f;
		uppercutDamage = 11.0f;	
		specialDamage = 5;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.4f;
		blockChance = 0.1f;
		dodgeChance = 0.1f;
		jabAfterDodgeChance = 0.2f;
		jabStartsComboChance = 0.3f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 3;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1f;
		hookSpeed = 1f;
		uppercutSpeed = 1f;
		damageSpeed = 1f;		
		cueSpeed = 1f;
		hookCueSpeed = 1f;
		uppercutCueSpeed = 1f;
		idleSpeed = 1f;	
		specialAttackSpeed = 1f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
	
	/// <summary>
	/// Empty body: a call with any argument, null included, does nothing.
	/// </summary>
	public override void doSpecialMove(EnemyController enemyController) { /*NormalSkeleton doen't have special attack*/}
}
