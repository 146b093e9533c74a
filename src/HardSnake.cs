/*
 * Supplies tuning for a snake-type Opponent: Init assigns its stats, with a dodge chance of 0.7
 * against a block chance of 0.1, and two getters expose the move sequences it attacks and counters
 * with.
 */
using UnityEngine;

[System.Serializable]
public class HardSnake : Opponent {
	
	/// <summary>
	/// In all five sequences a cue-prefixed token comes directly before the same unprefixed move;
	/// only the last, index 4, is the special token alone.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-right,jab-right,cuehook-left,hook-left",
	"jab-left,cuejab-left,jab-left",
	"cuehook-left,hook-left,hook-right,cuejab-left,jab-left",
	"uppercut-left,cuehook-right,hook-right,hook-left,hook-right",
	"special"
	};
	
	/// <summary>
	/// A single counter sequence, so index 0 is the only valid one.
	/// </summary>
	private string[] counterComboArray = new string[1] {
	"cuejab-left,jab-left,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeSnake";
		idleCycleMax = 2;
		
		moveSpeed = 10;
		dodgeSpeed = 0.3f;
		
		maximumEnemyHealth = 250;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 6.0f;
		hookDamage = 12.0f;
		uppercutDamage = 16.0f;	
		specialDamage = 25;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.25f;
		blockChance = 0.1f;
		dodgeChance = 0.7f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 5;
		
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
