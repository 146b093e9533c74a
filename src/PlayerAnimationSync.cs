using UnityEngine;


[System.Serializable]
public class PlayerAnimationSync : MonoBehaviour //Attach each player to this script to track current action and send it across the network
{
	public ActionType actionType;
	public float aniStartTime;

	
	public EnemyController opponent;

	public NetworkView myNetworkView;
	
	
	public virtual void Start ()
	{
		myNetworkView = GetComponent<NetworkView>();
	}
	
	
	public virtual void OnNetworkInstantiate (NetworkMessageInfo info)
	{
		if (!myNetworkView.isMine)
		{	//Identify opponents - crude for now, but gets the job done
			// Takes the first EnemyController found, so this assumes exactly one opponent in the
			// scene.
			opponent = (EnemyController) FindObjectOfType(typeof(EnemyController));

		}
	
	}
	
	/// <summary>
	/// Writer and reader must serialize the same fields in the same order, action first, then start
	/// time.
	/// </summary>
	public virtual void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info)
	{
		 //Note that even floats, chars, and bools require to be initialized with a 0 value that is shared across both sides
		 
		 char actionTypeChar = '\0';
		 float aniStartTimeFloat = 0;
		 
		if (stream.isWriting)
		{
			// The action is sent as a char, so its numeric value must fit in one char and is cast
			// back to ActionType on receipt.
			actionTypeChar = System.Convert.ToChar(actionType);           
           	stream.Serialize(ref actionTypeChar);
           	aniStartTimeFloat = aniStartTime;
           	stream.Serialize(ref aniStartTimeFloat);
           	
		}
		else
		{
			stream.Serialize(ref actionTypeChar);
			int convertEventBack = (int)actionTypeChar;
           	actionType = (ActionType)convertEventBack;
			
			stream.Serialize(ref aniStartTimeFloat);
           	aniStartTime = aniStartTimeFloat;
			
			// Only replayed for remote players, so a player's own moves are never replayed on the
			// opponent model.
			if (myNetworkView.isMine == false) //This is an enemy's animation, perform it on this player in its corresponding enemy space
			{
				SendEnemyAnimation();
			}
			
       	}
		
	}
	
	
	
	public virtual void SendEnemyAnimation () //Send action to correct JabUI
	{
		Debug.Log("Would perform enemy action " + actionType + " started at time " + aniStartTime);
		
		// Every received snapshot replays the action, so the same move may restart on each update
		// while actionType is unchanged.
		if (actionType == ActionType.Idle)
		{
			opponent.Idle();
		}
		
		else if (actionType == ActionType.BlockStart)
		{
		}
		
		
		else if (actionType == ActionType.BlockEnd)
		{
		}
		
		else if (actionType == ActionType.BlockShock)
		{
			opponent.BlockShock();
		}

		else if (actionType == ActionType.HookLeft)
		{
			opponent.StartCoroutine(opponent.Hook(GLO.SIDE_LEFT));
		}
		
		else if (actionType == ActionType.HookRight)
		{
			opponent.StartCoroutine(opponent.Hook(GLO.SIDE_RIGHT));
		}
		
		else if (actionType == ActionType.JabLeft)
		{
			opponent.StartCoroutine(opponent.Jab(GLO.SIDE_LEFT));
		}
		
		else if (actionType == ActionType.JabRight)
		{
			opponent.StartCoroutine(opponent.Jab(GLO.SIDE_RIGHT));
		}
		
		else if (actionType == ActionType.UppercutLeft)
		{
			opponent.StartCoroutine(opponent.Uppercut(GLO.SIDE_LEFT));
		}
		
		else if (actionType == ActionType.UppercutRight)
		{
			opponent.StartCoroutine(opponent.Uppercut(GLO.SIDE_RIGHT));
		}
		
		
		else if (actionType == ActionType.GotHitLeft)
		{
			opponent.AnimateGotHit(GLO.SIDE_LEFT);
		}
		
		else if (actionType == ActionType.GotHitRight)
		{
			opponent.AnimateGotHit(GLO.SIDE_RIGHT);
		}

	
	}
}
