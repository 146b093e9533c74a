/*
 * Configures a snake-type Opponent with only four attack sequences; Init sets its stats and flags,
 * and the getters return the stored combo and counter arrays.
 */
using UnityEngine;

[System.Serializable]
public class NormalSnakeCyclop : Opponent {
	
	/// <summary>
	/// Size 4, so indexes run 0 to 3; growing the list means changing this number too, or the
	/// initializer does not compile.
	/// </summary>
	private string[] comboArray = new string[4] {
	"cuejab-right,jab-right,hook-left",
	"hook-left,hook-right,hook-left,cuehook-right,hook-right,hook-left",
	"cuehook-left,hook-left,hook-right,hook-left,cuejab-right,jab-right,jab-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"cuejab-left,jab-left,hook-right,hook-left" 
	};
	
	public override void Init() {
		animationFolder = "TypeSnake";
		idleCycleMax = 1;
		
		moveSpeed = 25;
		dodgeSpeed = 0.3f;
		// Set false explicitly; classes whose Init omits this line keep the inherited value.
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 350;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 7.0f;
		hookDamage = 12.0f;
		uppercutDamage = 15.0f;	
		specialDamage = 12;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.25f;
		blockChance = 0.1f;
		dodgeChance = 0.7f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 2;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		
		jabSpeed = 1f;
		// Hook and uppercut speeds of 1.5 are 1.5 times the jab speed of 1, and the matching cue
		// speeds of 2 double the plain cue speed.
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		cueSpeed = 1f;
		hookCueSpeed = 2f;
		uppercutCueSpeed = 2f;
		idleSpeed = 1.2f;	
		
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
