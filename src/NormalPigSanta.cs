/*
 * Configures a heavy-type Opponent whose five attack sequences contain no special token and whose
 * special move override is empty; Init sets its stats and the getters return both arrays by
 * reference.
 */
using UnityEngine;

[System.Serializable]
public class NormalPigSanta : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; entry 2 is a lone jab, the shortest sequence here, and each cue token
	/// precedes the same move.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-left,jab-left,jab-right,jab-left",
	"cuejab-left,jab-left,jab-right",
	"jab-left",
	"cuehook-left,hook-left,hook-right,uppercut-left",
	"cuejab-left,jab-left,cuehook-right,hook-right"
	};
	
	/// <summary>
	/// One counter sequence, reachable only at index 0.
	/// </summary>
	private string[] counterComboArray = new string[1] {
	"jab-right,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 1;
		
		moveSpeed = 15;
		dodgeSpeed = 0.43f;
		
		// 140 is the lowest maximum health in these classes.
		maximumEnemyHealth = 140;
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
		blockChance = 0.8f;
		dodgeChance = 0.1f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 5;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.3f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 1.0f;
		hookCueSpeed = 2.0f;
		uppercutCueSpeed = 2.0f;
		idleSpeed = 1.3f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;
	
		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
	
	/// <summary>
	/// Empty override, so any call returns without acting.
	/// </summary>
	public override void doSpecialMove(EnemyController enemyController) { /*NormalPigSanta doen't have special attack*/}
}
