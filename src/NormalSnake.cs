/*
 * Configures a snake-type Opponent: Init writes its stats and speeds, and the two getters return
 * its five attack sequences and one counter sequence as the stored arrays.
 */
using UnityEngine;

[System.Serializable]
public class NormalSnake : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; every cue token precedes the same move, and entry 4 is the special token
	/// alone.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-right,jab-right,hook-left",
	"cuejab-left,jab-left",
	"cuehook-left,hook-left,hook-right",
	"cueuppercut-left,uppercut-left,hook-right,hook-left,hook-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-left,jab-left,hook-right" 
	};
	
	public override void Init() {
		animationFolder = "TypeSnake";
		idleCycleMax = 2;
		
		moveSpeed = 10;
		dodgeSpeed = 0.3f;
		
		maximumEnemyHealth = 150;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 4.0f;
		hookDamage = 8.0f;
		uppercutDamage = 10.0f;	
		specialDamage = 15;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		// 0.45 is the largest block damage modifier set in these classes.
		blockDamageModifier = 0.45f;
		blockChance = 0.1f;
		dodgeChance = 0.4f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 3;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		
		jabSpeed = 1f;
		hookSpeed = 1f;
		// Uppercut speed 1.5 stands apart from the jab and hook speeds of 1.
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 1.25f;
		
		hookCueSpeed = 1f;
		uppercutCueSpeed = 1f;
		idleSpeed = 1f;	
		
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
