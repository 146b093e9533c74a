/*
 * Configures a heavy-type Opponent with the most attack sequences of these classes, seven, plus
 * one counter sequence; Init fills its stats and the getters return both arrays by reference.
 */
using UnityEngine;

[System.Serializable]
public class NormalTribalDemon : Opponent {
	
	/// <summary>
	/// Size 7 must equal the entry count; indexes run 0 to 6, and only the last holds the special
	/// token.
	/// </summary>
	private string[] comboArray = new string[7] {
	"cuejab-left,jab-left,jab-right,jab-left,jab-right,jab-left",
	"cuejab-left,jab-left,hook-right,hook-left",
	"cuejab-right,jab-right,hook-left,hook-right",
	"hook-right,jab-left,jab-right,jab-left",
	"cuehook-left,hook-left,hook-right,uppercut-left",
	"cuejab-left,jab-left,cuehook-right,hook-right,hook-left,uppercut-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-right,jab-right,jab-left,jab-right" 
	};
	
	public override void Init() {
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		
		// Matches HardTribalDemon for the highest move speed set in these classes.
		moveSpeed = 30;
		dodgeSpeed = 0.3f;
		// Set false explicitly; an Init that omits this line keeps the inherited value.
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 250;		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 5.0f;
		hookDamage = 9.0f;
		uppercutDamage = 15.0f;	
		specialDamage = 18;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.35f;
		blockChance = 0.1f;
		dodgeChance = 0.5f;
		jabAfterDodgeChance = 0.6f;
		// 0.8 is the highest value any class here gives this chance.
		jabStartsComboChance = 0.8f;
		counterLikelihood = 0.5f;
	
		hitsBeforeDefensive = 3;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		jabSpeed = 1.3f;
		hookSpeed = 1.7f;
		uppercutSpeed = 1.7f;
		damageSpeed = 1f;		
		cueSpeed = 1.3f;
		hookCueSpeed = 1.3f;
		uppercutCueSpeed = 1.3f;
		idleSpeed = 1f;	
		specialAttackSpeed = 1f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;	
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}

}
