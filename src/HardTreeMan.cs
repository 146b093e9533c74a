/*
 * Gives a heavy-type Opponent its numbers in Init and exposes its attack and counter move
 * sequences; every value is a constant, so each Init call resets the assigned fields to the same
 * state.
 */
using UnityEngine;

[System.Serializable]
public class HardTreeMan : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; every cue token here is followed by the same move, and index 4 is the
	/// special token alone.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-left,jab-left,jab-right,cuehook-left,hook-left",
	"uppercut-right,uppercut-left,cuejab-left,jab-left",
	"cuehook-right,hook-right,hook-left,cueuppercut-right,uppercut-right",
	"uppercut-right,hook-left,cuejab-right,jab-right,jab-left",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-left,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		
		moveSpeed = 10;
		dodgeSpeed = 0.45f;
		
		maximumEnemyHealth = 350;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 8.0f;
		hookDamage = 14.0f;
		uppercutDamage = 19.0f;	
		specialDamage = 45;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		// 0.1 is the lowest block damage modifier in these classes, shared only with
		// HardZombiePig.
		blockDamageModifier = 0.1f;
		blockChance = 0.8f;
		dodgeChance = 0.2f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.6f;
	
		// 1 is the smallest value any opponent in these classes sets for this field.
		hitsBeforeDefensive = 1;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.2f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 2;
		hookCueSpeed = 2;
		uppercutCueSpeed = 2;
		idleSpeed = 1.2f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
