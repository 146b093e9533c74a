/*
 * Runs two copies of the game as child processes that share one loopback port, drives each one
 * with text steps written to its standard input, and checks what each one prints. Peer owns one
 * process and a temp data folder named from its role and port. A background callback gathers the
 * process's output lines into a shared buffer, and Saw polls that buffer. The test finds a free
 * port, starts the host and then the guest, and has them host, join and ready up. It then checks
 * that one move made on the host is replayed exactly once on the guest.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>J17: two host processes, one hosting and one joining, fight each other.</summary>
public class MultiplayerTests
{
	sealed class Peer : IDisposable
	{
		readonly Process process;
		readonly string dataPath;
		readonly StringBuilder output = new StringBuilder();

		public Peer(int port, string name)
		{
			// The game assembly is run under dotnet with the scene Matchmaking and a dash
			// argument, so each later step reaches it over standard input.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(GameHost).Assembly.Location + "\" Matchmaking -")
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			};
			start.Environment["GAME_NET_PORT"] = port.ToString();
			dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-peer-" + name + "-" + port);
			start.Environment["GAME_DATA_PATH"] = dataPath;
			process = Process.Start(start);
			process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
		}

		public void Step(string step) { process.StandardInput.WriteLine(step); }

		/// <summary>Waits, up to seconds, until text has been printed times times.</summary>
		public bool Saw(string text, int times = 1, int seconds = 20)
		{
			for (int i = 0; i < seconds * 10; i++)
			{
				// Splitting on the text gives one more piece than there are occurrences, so a
				// single match gives 2 pieces and passes for times = 1. The lock matches the
				// output callback, which appends on another thread.
				lock (output) if (output.ToString().Split(text).Length > times) return true;
				Thread.Sleep(100);
			}
			return false;
		}

		public void Dispose()
		{
			if (!process.HasExited) process.Kill();
			process.WaitForExit();
			process.Dispose();
			if (System.IO.Directory.Exists(dataPath)) System.IO.Directory.Delete(dataPath, true);
		}
	}

	[Fact]
	public void ReadyStartsTheFightOnBothPeersAndAMoveIsReplayedOnTheOther()
	{
		// Binding to port 0 lets the system pick a free port. The probe is stopped at once so that
		// both peers can use that number.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (Peer host = new Peer(port, "host"))
		using (Peer guest = new Peer(port, "guest"))
		{
			Assert.True(host.Saw("[scene] Matchmaking"));
			Assert.True(guest.Saw("[scene] Matchmaking"));
			host.Step("gui:Host");
			host.Step("wait:0.5");
			Thread.Sleep(1000);
			guest.Step("gui:Join");
			guest.Step("wait:1");
			Thread.Sleep(1500);
			host.Step("gui:Ready");
			host.Step("wait:7");
			guest.Step("wait:9");
			Assert.True(host.Saw("[scene] FightStage-Multiplayer"));
			Assert.True(guest.Saw("[scene] FightStage-Multiplayer"));
			host.Step("key:z");
			host.Step("wait:1");
			Assert.True(guest.Saw("Would perform enemy action JabLeft"));
			// With times 2 and 2 seconds, this passes only if no second replay shows up within 20
			// polls.
			Assert.False(guest.Saw("Would perform enemy action JabLeft", 2, 2));
			host.Step("quit");
			Assert.True(guest.Saw("[scene] Matchmaking", 2));
		}
	}
}
