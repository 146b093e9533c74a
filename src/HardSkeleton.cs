/*
 * Configures a skeleton-type Opponent: Init fills inherited fields with its health, energy,
 * damage, chance and speed values, and the getters return its attack and counter token sequences.
 */
using UnityEngine;

[System.Serializable]
public class HardSkeleton : Opponent {
	
	/// <summary>
	/// Five sequences, indexes 0 to 4. Elsewhere the special token stands alone, but the last
	/// sequence here chains two jabs before it.
	/// </summary>
	private string[] comboArray = new string[5] {
	"jab-left,jab-left,jab-left,cuehook-right,hook-right",
	"jab-left,jab-right,cuejab-left,jab-left,hook-right",
	"hook-left,hook-right,cueuppercut-left,uppercut-left",
	"cuejab-left,jab-left,hook-right,hook-left,cueuppercut-right,uppercut-right",
	"jab-right,jab-left,special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-right,jab-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeSkeleton";
		// Written explicitly as false here; an Init body that omits this line keeps whatever value
		// the base class holds.
		specialAttackBreaksBlock = false;
		idleCycleMax = 3;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 300;
		
		maximumEnemyEnergy = 200;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 7.0f;
		hookDamage = 13.0f;
		uppercutDamage = 18.0f;	
		specialDamage = 27;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.2f;
		blockChance = 0.6f;
		dodgeChance = 0.3f;
		jabAfterDodgeChance = 0.6f;
		jabStartsComboChance = 0.5f;		
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 3;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		
		jabSpeed = 1.1f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		
		cueSpeed = 1.5f;
		hookCueSpeed = 1.5f;
		uppercutCueSpeed = 1.5f;
		idleSpeed = 1.1f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;	
	}

	/// <summary>
	/// Hands out the private array by reference, so changes a caller makes persist in this
	/// instance.
	/// </summary>
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
