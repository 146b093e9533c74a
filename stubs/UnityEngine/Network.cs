// Stand-in for the Unity engine's networking (not the engine itself): a server and its clients in
// separate processes over TCP on this machine, one JSON message a line. It carries RPCs (buffered
// ones are kept for peers that join later), Network.Instantiate of registered prefabs, the
// observed component's OnSerializeNetworkView state, and the disconnect message. While connected,
// frames are paced to real time so that two processes keep step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -2, ConnectionFailed = 15 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public struct NetworkPlayer { }
	public struct NetworkViewID { }
	public struct NetworkMessageInfo
	{
		public NetworkView networkView;
	}

	/// <summary>The values one OnSerializeNetworkView call writes, or reads back in the same order.</summary>
	public class BitStream
	{
		internal readonly List<double> values = new List<double>();
		int next;
		public bool isWriting { get; internal set; }
		double Take() { return next < values.Count ? values[next++] : 0; }
		public void Serialize(ref char value) { if (isWriting) values.Add(value); else value = (char)(int)Take(); }
		public void Serialize(ref float value) { if (isWriting) values.Add(value); else value = (float)Take(); }
		public void Serialize(ref int value) { if (isWriting) values.Add(value); else value = (int)Take(); }
		public void Serialize(ref bool value) { if (isWriting) values.Add(value ? 1 : 0); else value = Take() != 0; }
	}

	public class NetworkView : Behaviour
	{
		internal string viewID;
		internal bool remote;
		internal List<double> sentState;
		public int group;
		public Component observed;
		public bool isMine { get { return !remote; } }
		internal string ID { get { return viewID ?? Path(transform); } }
		static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || mode == RPCMode.Server && Network.isServer)
				Network.Invoke(gameObject, name, args);
			if (mode == RPCMode.Server && Network.isServer) return;
			Network.Send(new Dictionary<string, object> { { "t", "rpc" }, { "v", ID }, { "m", name }, { "a", args }, { "s", mode == RPCMode.Server } },
				mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered);
		}
	}

	public static class Network
	{
		class Peer { public TcpClient client; public StreamWriter writer; }

		static readonly List<Peer> peers = new List<Peer>();
		static readonly Queue<KeyValuePair<Peer, string>> inbox = new Queue<KeyValuePair<Peer, string>>();
		static readonly List<string> buffered = new List<string>();
		static readonly List<GameObject> instantiated = new List<GameObject>();
		static TcpListener listener;
		static int instances;
		static readonly Stopwatch clock = new Stopwatch();
		static int pacedFrames;

		public static NetworkPeerType peerType = NetworkPeerType.Disconnected;
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static bool isMessageQueueRunning = true;
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[peers.Count]; } }
		/// <summary>
		/// Always false in this stub; Unity reports whether the machine has a public IP address.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat)
		{
			try
			{
				// Listens only on the loopback address and ignores the connection limit and the
				// NAT flag; Unity listens on all interfaces and refuses players past the limit.
				listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
			}
			catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
			peerType = NetworkPeerType.Server;
			new Thread(Accept) { IsBackground = true }.Start();
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string ip, int port, string password)
		{
			// Connects synchronously and sets Client at once, and the server never checks the
			// password; Unity connects in the background through Connecting and then sends
			// OnConnectedToServer, which this stub never sends.
			TcpClient client = new TcpClient();
			try { client.Connect(IPAddress.Parse(ip), port); }
			catch (SocketException) { return NetworkConnectionError.ConnectionFailed; }
			Add(client);
			Write(peers[0], JsonSerializer.Serialize(new Dictionary<string, object> { { "t", "hello" }, { "pw", password } }));
			peerType = NetworkPeerType.Client;
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			// No OnDisconnectedFromServer message goes out on this side, unlike Unity, which also
			// sends it to the peer that calls Disconnect.
			foreach (Peer p in peers.ToArray()) p.client.Close();
			if (listener != null) listener.Stop();
			listener = null;
			peers.Clear();
			buffered.Clear();
			peerType = NetworkPeerType.Disconnected;
		}

		static void Accept()
		{
			try
			{
				while (listener != null)
				{
					TcpClient client = listener.AcceptTcpClient();
					lock (inbox) Add(client);
				}
			}
			catch (Exception) { }
		}

		static void Add(TcpClient client)
		{
			Peer peer = new Peer { client = client, writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
			lock (inbox) peers.Add(peer);
			new Thread(delegate () { Read(peer); }) { IsBackground = true }.Start();
		}

		static void Read(Peer peer)
		{
			try
			{
				StreamReader reader = new StreamReader(peer.client.GetStream());
				string line;
				while ((line = reader.ReadLine()) != null)
					lock (inbox) inbox.Enqueue(new KeyValuePair<Peer, string>(peer, line));
			}
			catch (Exception) { }
			lock (inbox)
			{
				peers.Remove(peer);
				inbox.Enqueue(new KeyValuePair<Peer, string>(peer, "{\"t\":\"closed\"}"));
			}
		}

		static void Write(Peer peer, string line)
		{
			try { peer.writer.WriteLine(line); } catch (Exception) { }
		}

		internal static void Send(Dictionary<string, object> message, bool keep)
		{
			string line = JsonSerializer.Serialize(message);
			if (keep && isServer) buffered.Add(line);
			lock (inbox) foreach (Peer p in peers.ToArray()) Write(p, line);
		}

		/// <summary>
		/// Ignores the group and clears every buffered message, instantiations included; Unity
		/// removes only the calls in that group.
		/// </summary>
		public static void RemoveRPCsInGroup(int group) { if (isServer) buffered.Clear(); }
		/// <summary>
		/// Does nothing in this stub; Unity stops or resumes sending to that group.
		/// </summary>
		public static void SetSendingEnabled(int group, bool enabled) { }
		/// <summary>
		/// Ignored in this stub; Unity prefixes new view IDs with it.
		/// </summary>
		public static void SetLevelPrefix(int prefix) { }

		/// <summary>Instantiates a prefab registered with Resources here and on the other peers.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject copy = (GameObject)Object.Instantiate(prefab, position, rotation);
			string id = (isServer ? "s" : "c") + ":" + (++instances);
			copy.networkView.viewID = id;
			Send(new Dictionary<string, object> { { "t", "inst" }, { "p", Resources.PathOf(prefab) }, { "v", id }, { "x", position.x }, { "y", position.y }, { "z", position.z } }, true);
			return copy;
		}

		static NetworkView View(string id)
		{
			return Object.FindObjectsOfType(typeof(NetworkView)).Cast<NetworkView>().FirstOrDefault(v => v.ID == id);
		}

		/// <summary>Calls an RPC method by name with its arguments, as a coroutine when it is one.</summary>
		internal static void Invoke(GameObject go, string name, object[] args)
		{
			foreach (MonoBehaviour c in go.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>())
			{
				MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				object[] values = m.GetParameters().Select((p, i) => args[i] is JsonElement ? ((JsonElement)args[i]).Deserialize(p.ParameterType) : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
				object r;
				try { r = m.Invoke(c, values); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); continue; }
				if (r is IEnumerator) c.StartCoroutine((IEnumerator)r);
			}
		}

		static void Handle(Peer source, string line)
		{
			JsonElement m = JsonDocument.Parse(line).RootElement;
			string type = m.GetProperty("t").GetString();
			if (type == "closed")
			{
				if (isClient)
				{
					peerType = NetworkPeerType.Disconnected;
					foreach (GameObject g in EngineLoop.Roots()) g.BroadcastMessage("OnDisconnectedFromServer", NetworkDisconnection.LostConnection, SendMessageOptions.DontRequireReceiver);
				}
				return;
			}
			if (type == "hello")
			{
				// A new client gets what was kept for it: the loads and instantiations so far.
				foreach (string kept in buffered) Write(source, kept);
				return;
			}
			// The server passes a client's message on to the other clients.
			if (isServer && !(type == "rpc" && m.GetProperty("s").GetBoolean()))
				lock (inbox) foreach (Peer p in peers.Where(p => p != source).ToArray()) Write(p, line);
			if (type == "inst")
			{
				GameObject prefab = (GameObject)Resources.Load(m.GetProperty("p").GetString(), typeof(GameObject));
				GameObject copy = (GameObject)Object.Instantiate(prefab, new Vector3(m.GetProperty("x").GetSingle(), m.GetProperty("y").GetSingle(), m.GetProperty("z").GetSingle()), Quaternion.identity);
				copy.networkView.viewID = m.GetProperty("v").GetString();
				copy.networkView.remote = true;
				// Told in the next frame, once its scripts have started.
				instantiated.Add(copy);
				return;
			}
			NetworkView view = View(m.GetProperty("v").GetString());
			if (view == null) return;
			if (type == "rpc")
				Invoke(view.gameObject, m.GetProperty("m").GetString(), m.GetProperty("a").EnumerateArray().Select(a => (object)a.Clone()).ToArray());
			else if (type == "state" && view.observed != null && !instantiated.Contains(view.gameObject))
			{
				BitStream stream = new BitStream();
				stream.values.AddRange(m.GetProperty("d").EnumerateArray().Select(d => d.GetDouble()));
				Serialize(view, stream);
			}
		}

		static void Serialize(NetworkView view, BitStream stream)
		{
			MethodInfo m = view.observed.GetType().GetMethod("OnSerializeNetworkView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { if (m != null) m.Invoke(view.observed, new object[] { stream, new NetworkMessageInfo { networkView = view } }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Once a frame: takes the messages that came in, sends the observed state, keeps real time.</summary>
		internal static void Update()
		{
			if (peerType == NetworkPeerType.Disconnected) { clock.Reset(); return; }
			if (!clock.IsRunning) { clock.Start(); pacedFrames = 0; }
			pacedFrames++;
			int ahead = (int)(pacedFrames * EngineLoop.step * 1000) - (int)clock.ElapsedMilliseconds;
			if (ahead > 0) Thread.Sleep(ahead);

			foreach (GameObject copy in instantiated.ToArray())
				if (copy != null) copy.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo { networkView = copy.networkView }, SendMessageOptions.DontRequireReceiver);
			instantiated.Clear();
			while (isMessageQueueRunning)
			{
				KeyValuePair<Peer, string> message;
				lock (inbox)
				{
					if (inbox.Count == 0) break;
					message = inbox.Dequeue();
				}
				Handle(message.Key, message.Value);
			}
			foreach (NetworkView view in Object.FindObjectsOfType(typeof(NetworkView)).Cast<NetworkView>())
			{
				if (view.remote || view.observed == null || view.viewID == null) continue;
				BitStream stream = new BitStream { isWriting = true };
				Serialize(view, stream);
				// Reliable and delta compressed, as a view's default: a state goes out only when it changed.
				if (view.sentState != null && view.sentState.SequenceEqual(stream.values)) continue;
				view.sentState = stream.values;
				Send(new Dictionary<string, object> { { "t", "state" }, { "v", view.viewID }, { "d", stream.values } }, false);
			}
		}
	}

	public static class MasterServer
	{
		/// <summary>
		/// Does nothing in this stub; Unity registers the host with the master server.
		/// </summary>
		public static void RegisterHost(string gameType, string gameName, string comment) { }
	}
}
