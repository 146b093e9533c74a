// Stand-in for the Unity engine's networking (not the engine itself). RPCs meant for this peer
// are delivered here by SendMessage; nothing crosses to another process yet.
using System.Linq;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -2 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public struct NetworkPlayer { }
	public struct NetworkViewID { }
	public struct NetworkMessageInfo
	{
		public double timestamp;
		public NetworkPlayer sender;
		public NetworkView networkView;
	}

	public class BitStream
	{
		public bool isWriting, isReading;
		public void Serialize(ref char value) { }
		public void Serialize(ref float value) { }
		public void Serialize(ref int value) { }
		public void Serialize(ref bool value) { }
		public void Serialize(ref Vector3 value) { }
	}

	public class NetworkView : Behaviour
	{
		public int group;
		public Component observed;
		public bool isMine { get { return true; } }
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Server && !Network.isServer || mode == RPCMode.Others || mode == RPCMode.OthersBuffered) return;
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour) EngineLoop.Call(c, name, args.Length == 1 ? args[0] : null);
		}
	}

	public static class Network
	{
		public static NetworkPeerType peerType = NetworkPeerType.Disconnected;
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static bool isMessageQueueRunning = true;
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static bool HavePublicAddress() { return false; }
		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat) { peerType = NetworkPeerType.Server; return NetworkConnectionError.NoError; }
		public static NetworkConnectionError Connect(string ip, int port, string password) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
		public static void Disconnect() { peerType = NetworkPeerType.Disconnected; }
		public static void RemoveRPCsInGroup(int group) { }
		public static void SetSendingEnabled(int group, bool enabled) { }
		public static void SetLevelPrefix(int prefix) { }
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return Object.Instantiate(prefab, position, rotation); }
	}

	public static class MasterServer
	{
		public static string registeredGameType, registeredGameName;
		public static void RegisterHost(string gameType, string gameName, string comment) { registeredGameType = gameType; registeredGameName = gameName; }
	}
}
