/*
 * Supplies HardBoss's tuning and combos: Init overwrites the field defaults inherited from
 * Opponent, and the two getters return this class's arrays instead of Opponent's null.
 */
using UnityEngine;

[System.Serializable]
public class HardBoss : Opponent {
	
	/// <summary>
	/// Comma-separated token combos such as jab-left, with "special" as its own entry;
	/// getComboArray returns this same instance, so edits by a caller stick.
	/// </summary>
	private string[] comboArray = new string[]{
		"jab-left,cuejab-right,jab-right,jab-left,jab-right,jab-left",
		"jab-left,hook-right,jab-left,jab-left,hook-right",
		"jab-left,cuejab-right,jab-right,jab-left,hook-right,uppercut-left",
		"cuejab-right,hook-left,uppercut-left,uppercut-right,jab-left,jab-right,jab-left,jab-right,jab-left",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"jab-left,hook-left,hook-right,hook-right"
	};
	
	/// <summary>
	/// Leaves specialAttackBreaksBlock at Opponent's true. specialDamage of 200 is eight times
	/// uppercutDamage of 25, and each special costs 80 of the 200 maximum energy.
	/// </summary>
	public override void Init () {
		animationFolder = "TypeSkeleton";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		maximumEnemyHealth = 500;
		
		maximumEnemyEnergy = 200;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 10;
		hookDamage = 17;
		uppercutDamage = 25;
		
		specialDamage = 200;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .1f;
		blockChance = .5f;
		dodgeChance = .5f;
		jabAfterDodgeChance = .5f;
		jabStartsComboChance = .5f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.8f;
		hookSpeed = 2.2f;
		uppercutSpeed = 2.2f;
		
		damageSpeed = 1;
		
		cueSpeed = 2.5f;
		hookCueSpeed = 2.5f;
		uppercutCueSpeed = 4f;
		
		counterLikelihood = .8f;
		
		hitsBeforeDefensive = 2;
		
		idleSpeed = 1.4f;	
		
		specialAttackSpeed = 1.5f;
		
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
}
