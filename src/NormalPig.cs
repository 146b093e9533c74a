/*
 * Supplies NormalPig's tuning and combos: Init overwrites inherited defaults, the getters return
 * this class's arrays, and doSpecialMove is an empty override like the base.
 */
using UnityEngine;

[System.Serializable]
public class NormalPig : Opponent {
	
	/// <summary>
	/// Comma-separated token combos with a standalone "special"; getComboArray returns this same
	/// array, so edits persist.
	/// </summary>
	private string[] comboArray = new string[]{
		"cuejab-left,jab-left,jab-right,jab-left",
		"cuejab-left,jab-left",
		"cuehook-left,hook-left,hook-right,uppercut-left",
		"cuejab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"cuejab-left,jab-left"
	};
	
	/// <summary>
	/// maximumEnemyHealth of 80 is the lowest of these opponents, and jabDamage of 3 is the
	/// weakest. blockDamageModifier of .5 is the highest.
	/// </summary>
	public override void Init () {
		
		animationFolder = "TypeHeavy";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		maximumEnemyHealth = 80;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 3;
		hookDamage = 5;
		uppercutDamage = 8;
		
		specialDamage = 12;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .5f;
		blockChance = .3f;
		dodgeChance = .2f;
		jabAfterDodgeChance = .5f;
		jabStartsComboChance = .5f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		
		damageSpeed = 1;
		
		cueSpeed = 1f;
		hookCueSpeed = 1f;
		uppercutCueSpeed = 1f;
		
		counterLikelihood = .2f;
		
		hitsBeforeDefensive = 5;
		
		idleSpeed = 1f;	
		
		specialAttackSpeed = 1.3f;
		
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;
	}
	
	public override string[] getComboArray () {		
		return comboArray;
	}
	
	public override string[] getCounterComboArray () {
		return counterComboArray;
	}
	
	public override void doSpecialMove (EnemyController enemyController) {
	}
}
