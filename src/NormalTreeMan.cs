/*
 * Configures a heavy-type Opponent with a 0.9 block chance and the lowest attack speeds here; Init
 * sets its stats and the getters return its attack and counter sequences.
 */
using UnityEngine;

[System.Serializable]
public class NormalTreeMan : Opponent {
	
	/// <summary>
	/// Indexes 0 to 4; entry 1 is two right jabs, entry 4 the special token alone.
	/// </summary>
	private string[] comboArray = new string[5] {
	"cuejab-left,jab-left,jab-right,jab-left",
	"jab-right,jab-right",
	"cuehook-right,hook-right,hook-left,uppercut-right",
	"uppercut-right,hook-left,jab-right,jab-left",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-left,jab-left,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		
		moveSpeed = 10;
		dodgeSpeed = 0.45f;
		
		maximumEnemyHealth = 275;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 6.0f;
		hookDamage = 8.0f;
		uppercutDamage = 14.0f;	
		specialDamage = 30;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 80.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.2f;
		blockChance = 0.9f;
		dodgeChance = 0.1f;
		jabAfterDodgeChance = 0.1f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.1f;
	
		// 1 is the smallest value any of these classes sets here, shared with HardTreeMan.
		hitsBeforeDefensive = 1;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		// 0.8 for all three attack speeds is the only value below 1 among these speeds in any
		// class.
		jabSpeed = 0.8f;
		hookSpeed = 0.8f;
		uppercutSpeed = 0.8f;
		damageSpeed = 1f;		
		cueSpeed = 1;
		hookCueSpeed = 1;
		uppercutCueSpeed = 1;
		idleSpeed = 1f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1f;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
