/*
 * Defines an opponent variant whose Init sets tuning values on fields inherited from Opponent, and
 * which hands back fixed combo and counter-combo string arrays through its overrides.
 */
using UnityEngine;

[System.Serializable]
public class NormalZombiePig : Opponent 
{
	/// <summary>
	/// Each entry is one comma-separated sequence of move names; three of the five begin with a
	/// cue-prefixed name, and the last is the single token special.
	/// </summary>
	private string[] comboArray = new string[] {"cuejab-left,jab-left,jab-right,jab-left", 
		"jab-right,jab-right",
		"cuehook-right,hook-right,jab-left", 
		"cuejab-left,jab-left,jab-left,uppercut-left",
		"special"};

	private string[] counterComboArray = new string[] {"cuejab-right,jab-right,jab-left"};
	
	public NormalZombiePig()
	{
	
	}
	
	public override void Init()
	{	
		Debug.Log("NormalTurkeyPilgrim Init");
		
		animationFolder = "TypeHeavy";
		idleCycleMax = 2;
		moveSpeed = 10;
		
		dodgeSpeed = 0.43f;
		
		maximumEnemyHealth = 480;
		maximumEnemyEnergy = 100;
		enemyEnergyRegenRate = 35;
		
		jabDamage = 7.0f;
		hookDamage = 15.0f;
		uppercutDamage = 22.0f;
		specialDamage = 10f;
		
		jabEnergyCost = 10.0f;
		hookEnergyCost = 15.0f;
		uppercutEnergyCost = 15.0f;
		specialEnergyCost = 40.0f;
		gotHitEnergyCost = 10.0f;
		
		blockDamageModifier = 0.35f;
		
		blockChance = 0.8f;
		dodgeChance = 0.0f;
		jabAfterDodgeChance = 0.5f;
		jabStartsComboChance = 0.5f;
		counterLikelihood = 0.6f;
		hitsBeforeDefensive = 2;
		
		blockSpeed = 2.0f;
		blockIdleSpeed = 1.0f;
		jabSpeed = 0.9f;
		hookSpeed = 1.1f;
		uppercutSpeed = 1.1f;		
		damageSpeed = 1f;
		
		cueSpeed = 1.5f;
		hookCueSpeed = 1.5f;
		uppercutCueSpeed = 1.5f;
		
		idleSpeed = 1f;
		specialAttackSpeed = 1f;
		knockdownSpeed = 1f;
		dizzySpeed = 1f;
		blockShockSpeed = 1f;
	}
	
	public override string[] getComboArray()
	{
		// Returns the field itself rather than a copy, so every caller shares and can alter this
		// same array.
		return comboArray;
	}
	
	public override string[] getCounterComboArray()
	{
		return counterComboArray;
	}

	public override void doSpecialMove(EnemyController enemyController)
	{
	}
}
