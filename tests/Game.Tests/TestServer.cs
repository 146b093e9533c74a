using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A one-file web server on 127.0.0.1 for a test: every request gets the same reply.</summary>
public sealed class TestServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly string Url;

	public TestServer(int status, string body)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = await listener.GetContextAsync(); } catch { return; }
				byte[] data = Encoding.UTF8.GetBytes(body);
				c.Response.StatusCode = status;
				c.Response.OutputStream.Write(data, 0, data.Length);
				c.Response.Close();
			}
		});
	}

	public void Dispose() { listener.Stop(); }
}

/// <summary>A host on an empty save folder, with the session state of a fresh start.</summary>
public abstract class HostTest : IDisposable
{
	protected static readonly string saveDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Environment.ProcessId);

	/// <summary>GameSession as the game starts, put back before each test.</summary>
	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> session = typeof(GameSession).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

	protected HostTest()
	{
		if (System.IO.Directory.Exists(saveDir)) System.IO.Directory.Delete(saveDir, true);
		UnityEngine.Application.persistentDataPath = saveDir;
		foreach (FieldInfo f in session.Keys) f.SetValue(null, session[f]);
		typeof(PlayerInventory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		((System.Collections.IList)typeof(cInput).GetField("bindings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	public void Dispose()
	{
		if (System.IO.Directory.Exists(saveDir)) System.IO.Directory.Delete(saveDir, true);
	}

	protected GameHost NewHost(string scene, params string[] steps)
	{
		GameHost host = new GameHost();
		host.Start(scene);
		foreach (string step in steps) host.Step(step);
		return host;
	}

	/// <summary>Repeats steps until done holds, at most limit times.</summary>
	protected static void Until(GameHost host, Func<bool> done, int limit, params string[] steps)
	{
		for (int i = 0; i < limit && !done(); i++)
			foreach (string step in steps) host.Step(step);
		Assert.True(done());
	}

	/// <summary>A saved career at the given match with the given money, as the game writes it.</summary>
	protected static void MakeSave(int match, int money, Difficulty difficulty = Difficulty.HARD)
	{
		new GameHost();
		AchievementManager achievements = new UnityEngine.GameObject("Achievements").AddComponent<AchievementManager>();
		achievements.achievementSystem = AchievementManager.AchievementSystem.Local;
		UnityEngine.EngineLoop.Frame();
		PlayerProfile.SetAchievementManager(achievements);
		PlayerProfile.CreateProfile(1, "ROCKY", difficulty);
		PlayerProfile.LoadProfile(1);
		for (int i = 0; i < match; i++) PlayerProfile.AdvanceActiveProfileCurrentMatchFrom(i);
		PlayerProfile.AddActiveProfileMoney(money);
	}
}
