using UnityEngine;

/// <summary>
/// The Matchmaking level: host a game or join the one at serverAddress. Once connected,
/// BBMultiplayer's Ready button starts the fight on both peers.
/// </summary>
public class Matchmaking : MonoBehaviour
{
	public string serverAddress = "127.0.0.1";
	public string gameName = "Boxing match";

	void Start()
	{
		BBMultiplayer multiplayer = BBMultiplayer.instance;
	}

	void OnGUI()
	{
		if (Network.peerType != NetworkPeerType.Disconnected)
			return;
		if (GUILayout.Button("Host"))
			GHServer.LaunchServer(gameName);
		if (GUILayout.Button("Join"))
			GHClient.ConnectToServer(serverAddress);
	}
}
