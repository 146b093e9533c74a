/*
 * Supplies HardPig's tuning and combos: Init overwrites the defaults inherited from Opponent, and
 * the getters return this class's arrays in place of Opponent's null.
 */
using UnityEngine;

[System.Serializable]
public class HardPig : Opponent {

	/// <summary>
	/// Comma-separated token combos, mostly opening with a cue token, plus a standalone "special";
	/// callers receive this very array.
	/// </summary>
	private string[] comboArray = new string[]{
		"cuejab-left,jab-left,jab-right,jab-left",
		"cuejab-left,jab-left,jab-right",
		"cuehook-left,hook-left,hook-right,cueuppercut-left,uppercut-left",
		"cuejab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
		"special"
	};
	
	/// <summary>
	/// A single one-token counter combo.
	/// </summary>
	private string[] counterComboArray = new string[]{
		"jab-right"
	};
	
	/// <summary>
	/// hitsBeforeDefensive stays at 5, the same as Opponent's default. The special costs 80 of 200
	/// maximum energy, leaving 120.
	/// </summary>
	public override void Init () {
		
		animationFolder = "TypeHeavy";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		maximumEnemyHealth = 200;
		
		maximumEnemyEnergy = 200;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 5;
		hookDamage = 10;
		uppercutDamage = 15;
		
		specialDamage = 22;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		gotHitEnergyCost = 10;
		
		blockDamageModifier = .3f;
		blockChance = .5f;
		dodgeChance = .2f;
		jabAfterDodgeChance = .5f;
		jabStartsComboChance = .5f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.1f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		
		damageSpeed = 1;
		
		cueSpeed = 1.5f;
		hookCueSpeed = 1.5f;
		uppercutCueSpeed = 1.5f;
		
		counterLikelihood = .4f;
		
		hitsBeforeDefensive = 5;
		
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
