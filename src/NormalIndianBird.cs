/*
 * Supplies NormalIndianBird's tuning and combos: Init overwrites the defaults inherited from
 * Opponent, and the getters return this class's arrays instead of Opponent's null.
 */
using UnityEngine;

[System.Serializable]
public class NormalIndianBird : Opponent {

	/// <summary>
	/// Comma-separated token combos, each a move and a side joined by a hyphen, plus "special";
	/// callers get this instance itself.
	/// </summary>
	private string[] comboArray = new string[]{
		"cuejab-left,jab-left,jab-right,jab-left",
		"cuejab-left,jab-left",
		"cuehook-left,hook-left,hook-right,jab-left",
		"cuejab-left,jab-left,cuehook-right,hook-right,jab-left,jab-right",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"cuejab-left,jab-left,hook-left,jab-right,jab-right"
	};
	
	/// <summary>
	/// moveSpeed of 30 is double the 15 set by most opponents here. With idleCycleMax at 2 and
	/// dodgeSpeed at .3, these values differ from the other Init overrides.
	/// </summary>
	public override void Init () {
		
		animationFolder = "TypeHeavy";
		
		idleCycleMax = 2;
		
		moveSpeed = 30;
		
		dodgeSpeed = .3f;
		
		maximumEnemyHealth = 350;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 7;
		hookDamage = 9;
		uppercutDamage = 18;
		
		specialDamage = 20;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .3f;
		blockChance = .1f;
		dodgeChance = .8f;
		jabAfterDodgeChance = .7f;
		jabStartsComboChance = .8f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.3f;
		hookSpeed = 1.3f;
		uppercutSpeed = 2.5f;
		
		damageSpeed = 1;
		
		cueSpeed = 1f;
		hookCueSpeed = 1f;
		uppercutCueSpeed = 1f;
		
		counterLikelihood = .5f;
		
		hitsBeforeDefensive = 3;
		
		idleSpeed = 1.1f;	
		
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
