/*
 * Supplies HardIndianBird's tuning and combos: Init overwrites inherited defaults, and the getters
 * return this class's own arrays rather than Opponent's null.
 */
using UnityEngine;

[System.Serializable]
public class HardIndianBird : Opponent {

	/// <summary>
	/// Comma-separated token combos with a standalone "special"; the same array instance is
	/// returned on every call.
	/// </summary>
	private string[] comboArray = new string[]{
		"jab-left,jab-right,jab-left,jab-right,jab-left",
		"jab-right,jab-right,jab-right,hook-left",
		"jab-left,cuehook-right,hook-right,jab-left,jab-right",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"jab-left,jab-right,jab-right"
	};
	
	/// <summary>
	/// idleCycleMax, moveSpeed and dodgeSpeed are not set here, so they keep Opponent's 2, 20 and
	/// .43. The special costs 80 of only 100 maximum energy.
	/// </summary>
	public override void Init () {
		
		animationFolder = "TypeHeavy";
		
		maximumEnemyHealth = 400;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 9;
		hookDamage = 16;
		uppercutDamage = 22;
		
		specialDamage = 28;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .15f;
		blockChance = .1f;
		dodgeChance = .8f;
		jabAfterDodgeChance = .5f;
		jabStartsComboChance = .5f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.2f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		
		damageSpeed = 1;
		
		cueSpeed = 2;
		hookCueSpeed = 2;
		uppercutCueSpeed = 2;
		
		counterLikelihood = .4f;
		
		hitsBeforeDefensive = 2;
		
		idleSpeed = 1.2f;	
		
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
}
