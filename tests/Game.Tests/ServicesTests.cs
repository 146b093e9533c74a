/*
 * Runs the endless challenge and the web-backed features against a local HTTP server whose state
 * the tests both set and read. It covers leaderboards with tokens and time-filtered boards, the
 * social platform, the version check, analytics hits and request headers. The constructor starts a
 * new server on a free port for each test instance and points the static GameHost.ServerUrl at it,
 * and Dispose stops it. Private fields of the server and of VersionChecker are reached through
 * reflection, either to seed scores or to force a new version check.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>J16, J22, J28, J29, J30: the endless challenge and the web services, against the server stand-in.</summary>
public class ServicesTests : HostTest, IDisposable
{
	readonly StubServer server;

	public ServicesTests()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new StubServer(port);
		GameHost.ServerUrl = server.Url;
	}

	public void Dispose() { server.Dispose(); }

	/// <summary>
	/// Looked up again on each use, because each fight loads a new GameState.
	/// </summary>
	static GameState State { get { return (GameState)UnityEngine.Object.FindObjectOfType(typeof(GameState)); } }

	/// <summary>Puts a score on the server's endless board as if sent days ago.</summary>
	void OldScore(string name, long score, int daysAgo)
	{
		// Builds an instance of the server's private Entry type and appends it to its private
		// score list. Its UTC time is set daysAgo days back, so boards filtered by time can be
		// checked.
		FieldInfo scores = typeof(StubServer).GetField("scores", BindingFlags.NonPublic | BindingFlags.Instance);
		Type entry = typeof(StubServer).GetNestedType("Entry", BindingFlags.NonPublic);
		object e = Activator.CreateInstance(entry);
		entry.GetField("name").SetValue(e, name);
		entry.GetField("board").SetValue(e, "endless");
		entry.GetField("score").SetValue(e, score);
		entry.GetField("when").SetValue(e, DateTime.UtcNow.AddDays(-daysAgo));
		((IList)scores.GetValue(server)).Add(e);
	}

	[Fact]
	public void EndlessRunCarriesOnThenScoresKeepsTheBestPaysAndRanksOnline()
	{
		MakeSave(1, 0);
		OldScore("OLDTIMER", 999, 30);
		GameHost host = NewHost("MainMenu", "wait:0.2", "click:Endless", "wait:0.5");
		Assert.Equal(GLO.challengeLevel, host.Scene);
		host.Step("click:AllTime");
		host.Step("wait:0.2");
		Assert.Contains("Place1: 1. OLDTIMER  999", GameHost.Labels());
		host.Step("click:Day");
		host.Step("wait:0.2");
		// The 30-day-old score is listed on the all-time board but not on the day board.
		Assert.DoesNotContain("Place1: 1. OLDTIMER  999", GameHost.Labels());

		host.Step("click:Fight");
		host.Step("wait:6");
		Assert.Equal(GLO.fightLevel, host.Scene);
		GameState first = State;
		// Presses z and x up to 300 times until one endless round is won. The next line then waits
		// up to 10 seconds for the next fight's GameState to replace the first one.
		Until(host, () => GameSession.endlessModeRoundsWon == 1, 300, "key:z", "wait:0.3", "key:x", "wait:0.3");
		Until(host, () => State != first, 100, "wait:0.1");
		Assert.Equal("PigSanta", GameSession.nextOpponentName);
		// The next fight starts from the health the last one ended with (and regains about 1 a second).
		Assert.InRange(State.GetPlayerHealth(), GameSession.endlessModeLastHealth, GameSession.endlessModeLastHealth + 0.5f);
		int coins = GameSession.endlessModeCoins;

		Until(host, () => host.Scene == GLO.challengeOverLevel, 150, "wait:10");
		host.Step("wait:1.5");
		// The score is 100 plus the damage done times 100, rounded. For example, damage of 2.34
		// gives 100 + 234 = 334 points.
		int points = 100 + Mathf.RoundToInt(GameSession.endlessModeDamageDone * 100f);
		Assert.Contains("scoreLabel: " + points + " POINTS", GameHost.Labels());
		Assert.Equal(points, PlayerPrefs.GetInt("EndlessPersonalBest", 0));
		// Money after the run equals the endless coins that were read before the run ended.
		Assert.Equal(coins, PlayerProfile.money);

		host.Step("click:Submit");
		host.Step("wait:0.5");
		// The seeded 999 stays in first place, so the submitted score ranks second under the name
		// Anonybeast.
		Assert.Contains("statusLabel: CURRENTLY RANKED #2", GameHost.Labels());
		Assert.Contains("Place2: 2. Anonybeast  " + points, GameHost.Labels());
	}

	[Fact]
	public void AnUnknownTokenRegistersAgainAndAServerErrorIsShown()
	{
		MakeSave(1, 0);
		PlayerPrefs.SetString("leaderboard_token", "stale");
		GameSession.endlessModeRoundsWon = 2;
		GameHost host = NewHost(GLO.challengeOverLevel, "wait:0.2", "click:Submit", "wait:0.5");
		// No scores are seeded in this test, so the submit ranks first. The stale token is also
		// replaced by a new one.
		Assert.Contains("statusLabel: CURRENTLY RANKED #1", GameHost.Labels());
		Assert.NotEqual("stale", PlayerPrefs.GetString("leaderboard_token"));

		// After the server is stopped the next submit cannot reach it. Deleting the token makes
		// that submit start without one.
		server.Dispose();
		PlayerPrefs.DeleteKey("leaderboard_token");
		host = NewHost(GLO.challengeOverLevel, "wait:0.2", "click:Submit", "wait:0.5");
		Assert.Contains("statusLabel: Leaderboards service may be down. We'll get it back online ASAP!", GameHost.Labels());
	}

	[Fact]
	public void TheSocialPlatformReportsAndLoadsScoresThroughTheServer()
	{
		NewHost("MainMenu", "wait:0.1");
		UnityEngine.SocialPlatforms.ISocialPlatform platform = Social.Active;
		Assert.IsType<GHPlatform>(platform);
		bool reported = false;
		platform.ReportScore(420, "weekly", ok => reported = ok);
		platform.ReportScore(300, "weekly", ok => { });
		EngineLoop.Run(0.5f);
		Assert.True(reported);
		UnityEngine.SocialPlatforms.IScore[] loaded = null;
		platform.LoadScores("weekly", s => loaded = s);
		EngineLoop.Run(0.5f);
		// Only 420 comes back after reports of 420 and 300, so the board holds a single score for
		// this player.
		Assert.Equal(new long[] { 420 }, loaded.Select(s => s.value).ToArray());
		Assert.Equal("Anonybeast", loaded[0].userID);
	}

	[Fact]
	public void VersionCheckShowsANewerVersionOnly()
	{
		GameHost host = NewHost("MainMenu", "wait:0.5");
		Assert.Null(GameObject.Find("versionPopup"));

		// Clearing the private _checked flag lets the next host run the version check again.
		typeof(VersionChecker).GetField("_checked", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		server.latestVersion = "1.2.0";
		server.changelog = "Faster punches";
		server.updateUrl = "http://update.example/";
		host = NewHost("MainMenu", "wait:0.5");
		Assert.Contains("versionAvailable: 1.2.0", GameHost.Labels());
		Assert.Contains("versionChangelog: Faster punches", GameHost.Labels());
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { host.Step("click:Update"); }
		finally { Console.SetOut(console); }
		Assert.Contains("[OpenURL] http://update.example/", log.ToString());
		// Opening the update link does not request a quit.
		Assert.False(EngineLoop.QuitRequested);

		host.Step("click:Skip");
		Assert.Null(GameObject.Find("versionPopup"));
		typeof(VersionChecker).GetField("_checked", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		NewHost("MainMenu", "wait:0.5");
		// After Skip, a new check against the same server values shows no popup.
		Assert.Null(GameObject.Find("versionPopup"));
	}

	static void WaitFor(Func<bool> done)
	{
		// Polls at most 50 times, 50 ms apart (about 2.5 seconds), and returns without failing;
		// the assert that follows decides the outcome.
		for (int i = 0; i < 50 && !done(); i++) Thread.Sleep(50);
	}

	[Fact]
	public void AnalyticsHitsArriveOnlyWhenEnabled()
	{
		PlayerPrefs.SetString("AnalyticsEnabled", "false");
		NewHost("MainMenu", "wait:0.2", "click:Play", "wait:0.5");
		// With analytics off there is no condition to wait for, so a fixed 300 ms pause gives any
		// hit time to arrive before the list is checked.
		Thread.Sleep(300);
		Assert.Empty(server.hits);

		PlayerPrefs.SetString("AnalyticsEnabled", "true");
		NewHost("MainMenu", "wait:0.2", "click:Play", "wait:0.5");
		WaitFor(() => server.hits.Any(h => h.ContainsKey("utme") && h["utme"].Contains("StartedStory")));
		Assert.Contains(server.hits, h => h.ContainsKey("utme") && h["utme"].Contains("*StartedStory*MainMenu"));
	}

	[Fact]
	public void TestHeadersLogsTheEchoOfBothRequests()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { NewHost("MainMenu", "add:TestHeaders", "wait:0.2"); }
		finally { Console.SetOut(console); }
		Assert.Contains("User-Agent: Unity-", log.ToString());
		// At least 3 pieces after splitting on the Host header means it was logged at least twice,
		// once for each request.
		Assert.True(log.ToString().Split("Host: 127.0.0.1").Length >= 3);
	}
}
