/*
 * Configures a heavy-type Opponent with six attack sequences and one counter sequence, setting its
 * stats in Init and returning both arrays by reference from the getters.
 */
using UnityEngine;

[System.Serializable]
public class HardTribalDemon : Opponent {
	
	/// <summary>
	/// Size 6 must match the six strings below; indexes run 0 to 5, and the first sequence is five
	/// alternating jabs.
	/// </summary>
	private string[] comboArray = new string[6] {
	"jab-left,jab-right,jab-left,jab-right,jab-left",
	"jab-left,hook-right,hook-left",
	"jab-right,hook-left,hook-right",
	"hook-left,hook-right,uppercut-left",
	"cuejab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-right,jab-left,jab-right" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		
		// 30 is the highest move speed set in any of these classes, matched only by
		// NormalTribalDemon.
		moveSpeed = 30;
		dodgeSpeed = 0.3f;
		// Set false explicitly; classes that skip this line keep the inherited value.
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 350;		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 8.0f;
		hookDamage = 14.0f;
		uppercutDamage = 20.0f;	
		specialDamage = 28;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.15f;
		blockChance = 0.5f;
		dodgeChance = 0.4f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.5f;
	
		hitsBeforeDefensive = 3;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.2f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 2;
		hookCueSpeed = 2;
		uppercutCueSpeed = 2;
		idleSpeed = 1.2f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}

}
