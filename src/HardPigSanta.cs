/*
 * Sets up one Opponent subclass: Init overwrites inherited tuning fields with this fighter's
 * numbers, and the two getters hand back fixed attack and counter sequences written as
 * comma-separated move tokens.
 */
using UnityEngine;

[System.Serializable]
public class HardPigSanta : Opponent {
	
	/// <summary>
	/// Each string is one sequence, and each cue-prefixed token here sits right before the same
	/// move without the prefix. The declared size 5 must equal the entry count, or the initializer
	/// does not compile.
	/// </summary>
	private string[] comboArray = new string[5] {
	"jab-left,jab-right,cuejab-left,jab-left,jab-right",
	"jab-left,hook-right",
	"hook-left,hook-right,uppercut-left",
	"jab-left,hook-right,hook-left,cueuppercut-right,uppercut-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-right,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 1;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 250;
		
		maximumEnemyEnergy = 200;
		enemyEnergyRegenRate = 35;		
		
		jabDamage = 5.0f;
		hookDamage = 10.0f;
		uppercutDamage = 15.0f;	
		specialDamage = 80;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.15f;
		blockChance = 0.8f;		
		dodgeChance = 0.2f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;		
		counterLikelihood = 0.4f;
		
		hitsBeforeDefensive = 5;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.4f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 1.5f;
		hookCueSpeed = 2.5f;
		uppercutCueSpeed = 2.5f;
		idleSpeed = 1.4f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;
	
		
	}
	/// <summary>
	/// Returns the field itself rather than a copy, so editing an element changes this opponent's
	/// combos.
	/// </summary>
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
