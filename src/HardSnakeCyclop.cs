/*
 * Configures a snake-type Opponent with higher health and punch damage than HardSnake, then
 * exposes its attack and counter token sequences through the two getters.
 */
using UnityEngine;

[System.Serializable]
public class HardSnakeCyclop : Opponent {
	
	/// <summary>
	/// Entry 1 is the longest at seven tokens; its single cue token again precedes the same hook
	/// without the prefix.
	/// </summary>
	private string[] comboArray = new string[5] {
	"jab-right,hook-left",
	"jab-left,hook-left,hook-right,hook-left,cuehook-right,hook-right,hook-left",
	"jab-left,uppercut-right",
	"hook-left,hook-right,hook-left,cuejab-right,jab-right,jab-right",
	"special"
	};
	
	private string[] counterComboArray = new string[1] {
	"jab-left,uppercut-right,hook-left" 
	};
	
	public override void Init() {
		// Same folder string as HardSnake, so both point at the same folder name.
		animationFolder = "TypeSnake";
		idleCycleMax = 1;
		
		moveSpeed = 25;
		dodgeSpeed = 0.3f;
		specialAttackBreaksBlock = false;
		
		maximumEnemyHealth = 450;
		
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 9.0f;
		hookDamage = 19.0f;
		uppercutDamage = 21.0f;	
		specialDamage = 15;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;			
		
		blockDamageModifier = 0.15f;
		blockChance = 0.1f;
		dodgeChance = 0.7f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.2f;
	
		hitsBeforeDefensive = 2;
		
		blockSpeed = 2f;
		blockIdleSpeed = 1f;	
		
		jabSpeed = 1.2f;
		hookSpeed = 1.5f;
		uppercutSpeed = 1.5f;
		damageSpeed = 1f;		
		
		cueSpeed = 2;
		// Hook and uppercut cue speeds of 4 are double the plain cue speed of 2.
		hookCueSpeed = 4;
		uppercutCueSpeed = 4;
		idleSpeed = 1.4f;	
		specialAttackSpeed = 1.3f;
		knockdownSpeed = 1;
		dizzySpeed = 1;
		blockShockSpeed = 1;		
	}
	public override string[] getComboArray() {return comboArray;} 
	public override string[] getCounterComboArray() {return counterComboArray;}
}
