/*
 * Supplies HardAlien's tuning and combos: Init overwrites the field defaults inherited from
 * Opponent, and the two getters return this class's arrays instead of Opponent's null.
 */
using UnityEngine;

[System.Serializable]
public class HardAlien : Opponent {

	/// <summary>
	/// Each entry is one combo written as comma-separated tokens, each a move and a side joined by
	/// a hyphen, with "special" standing alone. The getter hands out this same array instance, so a
	/// caller's edits persist.
	/// </summary>
	private string[] comboArray = new string[]{
		"jab-left,jab-right,jab-left,cuehook-right,hook-right",
		"cuejab-right,jab-right,uppercut-left,uppercut-right,uppercut-left",
		"jab-left,hook-right,uppercut-left",
		"jab-left,cuejab-left,jab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"jab-left,hook-right,hook-right"
	};
	
	/// <summary>
	/// Replaces Opponent.Init, which only logs. It also turns specialAttackBreaksBlock off, against
	/// Opponent's true. The special costs 40 of 200 maximum energy, a fifth of the bar.
	/// </summary>
	public override void Init () {
	
		animationFolder = "TypeSkeleton";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 500;
		
		maximumEnemyEnergy = 200;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 9;
		hookDamage = 17;
		uppercutDamage = 24;
		
		specialDamage = 30;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .1f;
		blockChance = .5f;
		dodgeChance = .5f;
		jabAfterDodgeChance = .5f;
		jabStartsComboChance = .5f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.8f;
		hookSpeed = 2.5f;
		uppercutSpeed = 2.5f;
		
		damageSpeed = 1;
		
		cueSpeed = 3f;
		hookCueSpeed = 3f;
		uppercutCueSpeed = 6f;
		
		counterLikelihood = .8f;
		
		hitsBeforeDefensive = 2;
		
		idleSpeed = 1.6f;	
		
		specialAttackSpeed = 2.5f;
		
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
