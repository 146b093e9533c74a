using UnityEngine;

[System.Serializable]
public class Opponent : MonoBehaviour {

	////////////////////////////////////////
	//PUBLIC VARIABLES
	////////////////////////////////////////
	
	//PICK WHICH SKELETON YOU WANT TO USE--THIS WILL AFFECT WHICH ANIMS THE AI CURRENTLY IS USING
	public string animationFolder;
	
	//IMPORTANT VARIABLES
	public int idleCycleMax = 2;
	
	/// <summary>
	/// These values are defaults, and only fields left unset by a subclass keep them.
	/// </summary>
	public float moveSpeed = 20;
	
	//IN SECONDS
	public float dodgeTime = .28f;
	
	
	
	//HOW FAST ALL THE ANIMS BELOW PLAY OUT
	//SPEED THE PUNCH ANIMS UP OR DOWN
	public float dodgeSpeed = .43f;
	public float cueSpeed = 1f;
	public float hookCueSpeed = 1f;
	public float uppercutCueSpeed = 1f;
	
	public float idleSpeed = 1f;
	public float specialAttackSpeed = 1f;

	public float knockdownSpeed = 1f;
	public float dizzySpeed = 1f;
	public float blockShockSpeed = 1f;
	
	//HEALTH COUNT OF THE CPU CHARACTER
	public float maximumEnemyHealth = 300;
	
	//THIS WILL REGEN AT A CONSTANT RATE
	public float maximumEnemyEnergy = 300;
	public float enemyEnergyRegenRate = 15;
	
	
	//HOW FAST THE CPU GOES INTO A BLOCK STANCE
	public float blockSpeed = 1f;
	//HOW FAST THE CPU GOES FROM A BLOCK STANCE BACK TO IDLE
	public float blockIdleSpeed = 1f;

	
	//HOW FAST THE CPU PUNCHES
	public float jabSpeed = 1f;
	public float hookSpeed = 1f;
	public float uppercutSpeed = 1f;
	
	//HOW FAST THE CPU PLAYS HURT ANIMS
	public float damageSpeed = 1f;
	
	
	
	//HOW MUCH DAMAGE AN ATTACK DOES
	public float jabDamage = 5f;
	public float hookDamage = 10f;
	public float uppercutDamage = 15f;
	public float specialDamage = 15f;
	
	public float jabEnergyCost = 10f;
	public float hookEnergyCost = 15f;
	public float uppercutEnergyCost = 15f;
	public float specialEnergyCost = 20f;
	
	public float gotHitEnergyCost = 10;
	
	
	/// <summary>
	/// This is the fraction of damage kept when a hit is blocked. For example, 0.2 turns a
	/// 10-damage hit into 2.
	/// </summary>
	public float blockDamageModifier = .2f;
	/// <summary>
	/// The chance fields are odds between 0 and 1.
	/// </summary>
	public float blockChance = .4f;
	public float dodgeChance = .4f;
	public float jabAfterDodgeChance = .2f;
	public float jabStartsComboChance = .4f;
	
	public float counterLikelihood = .8f;
	
	
	/// <summary>
	/// This is the number of hits taken before the opponent switches to defence.
	/// </summary>
	public int hitsBeforeDefensive = 5;
	
	public bool specialAttackBreaksBlock = true;
	
	public virtual void Init () {
		Debug.Log("Parent Init");
	}
	
	/// <summary>
	/// The base returns null, so every subclass meant to attack needs to override this.
	/// </summary>
	public virtual string[] getComboArray() {
		return null;
	}
	
	public virtual string[] getCounterComboArray () {
		return null;
	}
	
	public virtual void doSpecialMove (EnemyController enemyController) {}
}
