/*
 * Supplies NormalAlien's tuning and combos: Init overwrites inherited defaults and logs a message,
 * and the getters return this class's arrays instead of Opponent's null. doSpecialMove is
 * overridden with an empty body, matching the base.
 */
using UnityEngine;

[System.Serializable]
public class NormalAlien : Opponent {
	
	/// <summary>
	/// Comma-separated token combos with a standalone "special"; getComboArray returns this same
	/// instance.
	/// </summary>
	private string[] comboArray = new string[]{
		"cuejab-left,jab-left,jab-right,jab-left,cuehook-right,hook-right",
		"jab-left,jab-right",
		"hook-left,hook-right,uppercut-left",
		"cuejab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"cuejab-left,jab-left,hook-right"
	};
	
	/// <summary>
	/// Turns specialAttackBreaksBlock off, against Opponent's true. The special costs 40 of 100
	/// maximum energy, so a full bar covers two with 20 left.
	/// </summary>
	public override void Init () {
		Debug.Log("EasyPig Init");
	
		animationFolder = "TypeSkeleton";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 350;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 7;
		hookDamage = 12;
		uppercutDamage = 18;
		
		specialDamage = 26;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .2f;
		blockChance = .5f;
		dodgeChance = .4f;
		jabAfterDodgeChance = .2f;
		jabStartsComboChance = .3f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.6f;
		hookSpeed = 2.3f;
		uppercutSpeed = 2.3f;
		
		damageSpeed = 1;
		
		cueSpeed = 2.5f;
		hookCueSpeed = 2.5f;
		uppercutCueSpeed = 5f;
		
		counterLikelihood = .3f;
		
		hitsBeforeDefensive = 3;
		
		idleSpeed = 1.6f;	
		
		specialAttackSpeed = 2.3f;
		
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
