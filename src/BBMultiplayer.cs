/*
 * Keeps one persistent network object that moves all connected peers between the matchmaking and
 * multiplayer fight scenes using buffered RPCs. Old buffered load requests are cleared before each
 * new one. LoadLevel follows Unity's network level-loading sequence: pause traffic, switch the
 * level prefix, load, resume and notify every object. Disconnecting from the server sends this
 * peer back to the matchmaking scene.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(NetworkView))]
public class BBMultiplayer : MonoBehaviour
{
	private static BBMultiplayer _instance = null;

	/// <summary>
	/// Prefix of the last loaded level; each new load uses one more, so messages tagged for the
	/// previous level are dropped.
	/// </summary>
	private int lastLevelPrefix;
	
	private string disconnectedLevel = "Matchmaking";
	
	public static BBMultiplayer instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("BBMultiplayer");
				_instance = (BBMultiplayer)gameObject.AddComponent(typeof(BBMultiplayer));
				gameObject.AddComponent(typeof(NetworkView));
			}
			return _instance;
		}
	}
	
	private void Awake()
	{
		if (_instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		// Group 1 keeps these RPCs apart from group 0, which LoadLevel pauses.
		networkView.group = 1;
	}
	
	private void OnGUI()
	{
		// The Ready bar is drawn while connected and outside the fight scene.
		if (Network.peerType != NetworkPeerType.Disconnected &&
		    Application.loadedLevelName != "FightStage-Multiplayer")
		{
			GUILayout.BeginArea(new Rect(0f, (float)(Screen.height - 30), (float)Screen.width, 30f));
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);

			if(GUILayout.Button("Ready", new GUILayoutOption[0]))
			{
				StartGame();
			}

			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
	
	public void StartGame()
	{
		// Clearing both groups' buffered RPCs first means peers that join later replay only this
		// load, not earlier ones.
		Network.RemoveRPCsInGroup(0);
		Network.RemoveRPCsInGroup(1);
		networkView.RPC("LoadLevel", RPCMode.AllBuffered, "FightStage-Multiplayer", lastLevelPrefix + 1);
	}

	/// <summary>
	/// Only the server can send everyone back; on clients this does nothing.
	/// </summary>
	public void ReturnToMatchmaking()
	{
		if(Network.isServer)
		{
			Network.RemoveRPCsInGroup(0);
			Network.RemoveRPCsInGroup(1);
			networkView.RPC("LoadLevel", RPCMode.AllBuffered, "Matchmaking", lastLevelPrefix + 1);
		}
	}
	
	[RPC]
	public IEnumerator LoadLevel(string level, int levelPrefix)
	{
		lastLevelPrefix = levelPrefix;
		// Every network load, including the return to matchmaking, sets up a multiplayer fight on
		// stage levelNames[1] with a fixed opponent, so BeastBoxingInfo must hold at least two
		// levels.
		GameSession.fightType = GameType.Multiplayer;
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[1];
		GameSession.nextOpponentName = "IndianBird";
		// Outgoing and incoming messages stay off until the new scene's objects exist.
		Network.SetSendingEnabled(0, false);
		Network.isMessageQueueRunning = false;
		Network.SetLevelPrefix(levelPrefix);
		Application.LoadLevel(level);
		// Two frames pass so the scene load finishes before messages resume.
		yield return null;
		yield return null;
		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(0, true);
		foreach (GameObject go in (GameObject[])FindObjectsOfType(typeof(GameObject)))
		{
			// Objects without that method are skipped without error.
			go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
		}
		yield break;
	}
	
	private void OnDisconnectedFromServer()
	{
		Application.LoadLevel(disconnectedLevel);
	}
}
