/*
 * Supplies NormalBoss's tuning and combos: Init overwrites inherited defaults and logs a message,
 * the getters return this class's arrays, and doSpecialMove is an empty override like the base.
 */
using UnityEngine;

[System.Serializable]
public class NormalBoss : Opponent {
	
	/// <summary>
	/// Comma-separated token combos with a standalone "special"; the same array is handed out on
	/// every call.
	/// </summary>
	private string[] comboArray = new string[]{
		"cuejab-left,jab-left,jab-right,jab-left",
		"hook-right,jab-left,jab-left",
		"cuejab-left,jab-left,jab-right,jab-left,hook-right,cueuppercut-left,uppercut-left",
		"uppercut-left,uppercut-right,cuejab-left,jab-left,jab-right,jab-left",
		"special"
	};
	
	private string[] counterComboArray = new string[]{
		"cuejab-left,jab-left,hook-left,hook-right,hook-right"
	};
	
	/// <summary>
	/// gotHitEnergyCost is not set, so it keeps Opponent's 10. specialDamage of 100 is five times
	/// uppercutDamage of 20, at 80 of 100 maximum energy.
	/// </summary>
	public override void Init () {
		Debug.Log("EasyPig Init");
	
		animationFolder = "TypeSkeleton";
		
		idleCycleMax = 3;
		
		moveSpeed = 15;
		
		dodgeSpeed = .43f;
		
		maximumEnemyHealth = 350;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 8;
		hookDamage = 14;
		uppercutDamage = 20;
		
		specialDamage = 100;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		
		blockDamageModifier = .2f;
		blockChance = .4f;
		dodgeChance = .5f;
		jabAfterDodgeChance = .2f;
		jabStartsComboChance = .3f;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;
		
		jabSpeed = 1.6f;
		hookSpeed = 2f;
		uppercutSpeed = 2f;
		
		damageSpeed = 1;
		
		cueSpeed = 2.3f;
		hookCueSpeed = 2.3f;
		uppercutCueSpeed = 2f;
		
		counterLikelihood = .3f;
		
		hitsBeforeDefensive = 3;
		
		idleSpeed = 1.4f;	
		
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
