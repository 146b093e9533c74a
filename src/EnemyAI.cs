using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System;

[Serializable]
public class AIAction
{
	public string action;
	public int side;
}			

[Serializable]
public class EnemyAI : MonoBehaviour
{
	public GameState gameState;
	PlayerController playerController;
	public EnemyController enemyController;
	public Opponent characteristics;
	public EnemyMovement movement;

	Crowd crowd;

	string[] comboArray;
	string[] counterComboArray;
	string[] currentCombo;
	int currentComboIndex;

	int comboHits;

	public ICallable customComboCallback;
	
	public bool counterAttacking;
	public bool dontAttackWhenNotAligned = true;
	
	int lastComboIndex = -1;

	AIAction comboAction;
	UnityScript.Lang.Array comboQueue;

	//INIT
	public void Init()
	{
		comboArray = characteristics.getComboArray();
		counterComboArray = characteristics.getCounterComboArray();
		if(GameObject.Find("Stage_01"))
		{
			crowd = (Crowd)GameObject.Find("Stage_01").GetComponent(typeof(Crowd));
		} // end if

		comboQueue = new UnityScript.Lang.Array();

	} // end Init

	public void Start()
	{
		playerController = (PlayerController)FindObjectOfType(typeof(PlayerController));
	}

	//METHODS
	public void Update()
	{
		if(enemyController.needsDecision && gameState.gameMode == GameMode.Fight)
		{	
			enemyController.needsDecision = false;

			// Picks a random combo; a repeat of the previous one is bumped to the next index,
			// wrapping, so the same combo never runs twice in a row when more than one exists.
			int comboIndex = UnityEngine.Random.Range(0, comboArray.Length);
			if(comboIndex == lastComboIndex)
			{
				comboIndex = (comboIndex + 1) % comboArray.Length;
			} // end if

			//if we have a designated combo,
			//start it.

			currentCombo = comboArray[comboIndex].Split(","[0]);
			
			//push the combo actions into the array so that they can be
			//executed sequentially as each action is completed
			QueueCombo(currentCombo);
			StartCombo();			
			
			//save the last used combo, to avoid repeating the same combo consecutively
			lastComboIndex = comboIndex;

		} // end if


		// Attitude switching only applies when the table value for the next opponent exceeds 5.
		if( BeastBoxingInfo.Instance.characterToMatch[GameSession.nextOpponentName]  > 5) {

			if(gameState.gameMode == GameMode.Fight)
			{
				if(movement.movementMode == MoveMode.TowardsPlayer && GetAttitude() == MoveMode.Defense)
				{
					movement.movementMode = MoveMode.Defense;
				} 
				else if (movement.movementMode == MoveMode.Defense && GetAttitude() == MoveMode.TowardsPlayer)
				{
					movement.movementMode = MoveMode.TowardsPlayer;
				} 
			}
			else
			{
				// Outside a fight, a defending enemy is put back to TowardsPlayer so it does not
				// stay defensive.
				if(movement.movementMode == MoveMode.Defense)
				{
					movement.movementMode = MoveMode.TowardsPlayer;
				}// end if
			}
		}
	}
	
	//computes the enemy "personality"
	//depending on how well the game goes for him
	public MoveMode GetAttitude()
	{
		// Defends when energy drops below half or health below a fifth of their maximums;
		// otherwise advances.
		if(gameState.enemyEnergy < 0.5f*gameState.maximumEnemyEnergy 
		   || gameState.enemyHealth < 0.2f*gameState.maximumEnemyHealth) 
		{
			return MoveMode.Defense;
		}// end if

		return MoveMode.TowardsPlayer;
	}

	/// <summary>
	/// Replaces any queued actions with the given combo and starts it at once, bypassing random
	/// choice.
	/// </summary>
	public void ManualCombo(string[] cArray)
	{
		enemyController.needsDecision = false;
		counterAttacking = false;
		comboQueue.Clear();
		currentCombo = cArray;
		//push the combo actions into the array so that they can be
		//executed sequentially as each action is completed
		QueueCombo(currentCombo);
		StartCombo();
	}

	public void CounterAttack()
	{
		enemyController.needsDecision = false;
		counterAttacking = true;

		// The counter opens with a single jab; the counter combo is queued when that jab reports
		// done through nextComboAction.
		enemyController.StartCoroutine(enemyController.Jab(enemyController.GetAttackSide()));
	}

	public void Interrupt()
	{
		comboQueue.Clear();
	}
	
	/// <summary>
	/// Runs one queued action per call; the finished-attack callback calls it again, so the queue
	/// drains one move at a time.
	/// </summary>
	public void nextComboAction()
	{
		//if we attacked, then the enemy wants to now defend him/herself...
		//... but only if we're not attack counter attacking
		
		if(counterAttacking)
		{
			comboQueue.Clear();
			
			enemyController.ResetHitCounters();
			//if counterattacking, we want all the combo stuff to ignore the current combo and execute random ones
			
			int counterComboIndex = UnityEngine.Random.Range(0,counterComboArray.Length);

			currentCombo = counterComboArray[counterComboIndex].Split(","[0]);	

			//push the combo actions into the array so that they can be
			//executed sequentially as each action is completed
			QueueCombo(currentCombo);

			counterAttacking = false;
		}

		//execute the next action in the combo by EnemyController
		if(comboQueue.length > 0)
		{
			// When the fighters are not aligned the rest of the combo is dropped and the enemy
			// idles.
			if(dontAttackWhenNotAligned && !gameState.fightersAligned)
			{
				comboQueue.Clear();
				
				enemyController.currentAttack = GLO.ATTACK_NONE;
				enemyController.Idle();
			} 
			else 
			{
				// Actions run in the order they were queued.
				comboAction = (AIAction) comboQueue.Shift();
				
				string action = comboAction.action;
				if(action == "cuejab")
				{
					enemyController.CueForJab(comboAction.side);
				} 
				else if(action == GLO.jabAction)
				{
					enemyController.StartCoroutine(enemyController.Jab(comboAction.side));
				}
				
				else if(action == "cuehook")
				{
					enemyController.CueForHook(comboAction.side);
				}
				else if(action == GLO.hookAction)
				{
					enemyController.StartCoroutine(enemyController.Hook(comboAction.side));
				}
				else if(action == "cueuppercut")
				{
					enemyController.CueForUppercut(comboAction.side);
				}
				else if(action == GLO.uppercutAction)
				{
					enemyController.StartCoroutine(enemyController.Uppercut(comboAction.side));
				}
				else if(action == GLO.specialAction)
				{
					enemyController.StartCoroutine(enemyController.SpecialAttack());
				}
			} // end if
		} 
		else
		{
			//start a new combo
			if(customComboCallback != null)
			{
				customComboCallback.Call(new object[0]);
			}
			else
			{
				enemyController.currentAttack = GLO.ATTACK_NONE;
				enemyController.Idle();
			}// end if
		} // end if
	}// end nextComboAction

	/// <summary>
	/// Clears counter mode and hit counters before the first action, which runs immediately.
	/// </summary>
	public void StartCombo()
	{
		counterAttacking = false;
		enemyController.ResetHitCounters();
		enemyController.BeginAttack();
		nextComboAction();	
	}

	/// <summary>
	/// Reads currentCombo, not the combo argument, so callers set currentCombo first. Entries look
	/// like "hook-right"; a missing side means left, and any side other than "left" means right.
	/// </summary>
	public void QueueCombo(string[] combo)
	{
		for(int i = 0; i < currentCombo.Length; i++)
		{
			string[] tmp = currentCombo[i].Split("-"[0]);

			AIAction action = new AIAction();

			action.action = tmp[0];

			if(tmp.Length > 1)
			{
				if(tmp[1] == "left")
				{
					action.side = GLO.SIDE_LEFT;
				}
				else
				{
					action.side = GLO.SIDE_RIGHT;
				}
			}// end if
			else 
			{
				action.side = GLO.SIDE_LEFT;
			}// end if

			// Appends to the existing queue; callers clear it first when a fresh combo is wanted.
			comboQueue.Push(action);
		}
	}

	//handles the callbacks from the enemy to his brain

	public void enemyOnAttackDone(string data)
	{
		nextComboAction();
	}

	public void enemyOnDamageDone(string data)
	{
	}
}
