using System;
using System.Net;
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

/// <summary>A host on a save folder of its own.</summary>
public abstract class HostTest : IDisposable
{
	protected readonly string saveDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameHost NewHost(string scene, params string[] steps)
	{
		UnityEngine.Application.persistentDataPath = saveDir;
		GameHost host = new GameHost();
		host.Start(scene);
		foreach (string step in steps) host.Step(step);
		return host;
	}

	public void Dispose() { if (System.IO.Directory.Exists(saveDir)) System.IO.Directory.Delete(saveDir, true); }
}
