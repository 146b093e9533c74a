// Stand-in for the game's web services (not the real services), on 127.0.0.1 only:
//   /bbapi/          the game's API by its "type" field: reg, name, endless (scores and places),
//                    scores (the leaderboard table by day, week or all time), versioncheck, and
//                    the social platform's score posts and loads;
//   /*.txt           the news text (NEWS_TEXT, or empty);
//   /__utm.gif       analytics hits, kept in memory;
//   /gethdr.php      echoes the request headers.
// Scores and users live in memory for as long as the server runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class StubServer : IDisposable
{
	class Entry { public string token, name, board; public long score; public DateTime when; }

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, string> users = new Dictionary<string, string>();
	readonly List<Entry> scores = new List<Entry>();
	public readonly List<Dictionary<string, string>> hits = new List<Dictionary<string, string>>();
	public string news = Environment.GetEnvironmentVariable("NEWS_TEXT") ?? "";
	public string latestVersion = Environment.GetEnvironmentVariable("LATEST_VERSION") ?? "1.1.1";
	public string changelog = Environment.GetEnvironmentVariable("CHANGELOG") ?? "";
	public string updateUrl = Environment.GetEnvironmentVariable("UPDATE_URL") ?? "";
	public readonly string Url;

	public StubServer(int port)
	{
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	public static int Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8642");
		using (StubServer server = new StubServer(port))
		{
			Console.WriteLine("Serving on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); } catch { return; }
			string body;
			int status = 200;
			lock (scores)
			{
				try { body = Handle(c.Request, ref status); }
				catch (Exception e) { status = 500; body = e.Message; }
			}
			byte[] data = Encoding.UTF8.GetBytes(body);
			c.Response.StatusCode = status;
			c.Response.OutputStream.Write(data, 0, data.Length);
			c.Response.Close();
		}
	}

	static Dictionary<string, string> Fields(HttpListenerRequest r)
	{
		Dictionary<string, string> f = new Dictionary<string, string>();
		var query = HttpUtility.ParseQueryString(r.Url.Query);
		foreach (string k in query.AllKeys) if (k != null) f[k] = query[k];
		if (r.HasEntityBody)
		{
			var form = HttpUtility.ParseQueryString(new System.IO.StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd());
			foreach (string k in form.AllKeys) if (k != null) f[k] = form[k];
		}
		return f;
	}

	static string Json(object o) { return JsonSerializer.Serialize(o); }

	string Handle(HttpListenerRequest r, ref int status)
	{
		string path = r.Url.AbsolutePath;
		Dictionary<string, string> f = Fields(r);
		if (path.EndsWith("__utm.gif")) { hits.Add(f); return ""; }
		if (path.EndsWith("gethdr.php")) return string.Join("\n", r.Headers.AllKeys.Select(k => k + ": " + r.Headers[k]));
		if (path.EndsWith(".txt")) { if (news == "") status = 404; return news; }
		if (!path.StartsWith("/bbapi")) { status = 404; return "not found"; }

		string type;
		f.TryGetValue("type", out type);
		string token, name;
		f.TryGetValue("tok", out token);
		f.TryGetValue("name", out name);
		switch (type)
		{
			case "reg":
				token = Guid.NewGuid().ToString("N");
				users[token] = name ?? "";
				return Json(new Dictionary<string, string> { { "token", token } });
			case "name":
				// Renames a known player; the score post is what rejects an unknown token.
				if (token != null && users.ContainsKey(token)) users[token] = name ?? "";
				return Json(new Dictionary<string, string> { { "resp", "ok" } });
			case "endless":
				if (r.HttpMethod == "GET" && token == null) return Json(Table("alltime", "endless"));
				if (token == null || !users.ContainsKey(token)) return Json(new Dictionary<string, string> { { "error", "User token not recognized." } });
				scores.Add(new Entry { token = token, board = "endless", score = long.Parse(f["score"]), when = DateTime.UtcNow });
				// The player's place is that of their own best score on the board.
				List<Entry> best = Best("alltime", "endless").ToList();
				int place = best.FindIndex(e => e.token == token) + 1;
				return Json(new Dictionary<string, string> { { "place", place <= 100 ? place.ToString() : "100+" }, { "threshold", best.Count >= 100 ? best[99].score.ToString() : "0" } });
			case "scores":
				string filter;
				f.TryGetValue("filter", out filter);
				return Json(Table(filter ?? "alltime", "endless"));
			case "versioncheck":
				string current;
				f.TryGetValue("curversion", out current);
				if (VersionInt(current) >= VersionInt(latestVersion)) return Json(new Dictionary<string, string> { { "status", "uptodate" } });
				return Json(new Dictionary<string, object> { { "status", "outofdate" }, { "info", new Dictionary<string, string> {
					{ "version", latestVersion }, { "version_int", VersionInt(latestVersion).ToString() }, { "changelog", changelog }, { "url", updateUrl } } } });
			default:
				// The social platform's boards: a post of name and score, or a load of the table.
				if (r.HttpMethod == "POST" && name != null && f.ContainsKey("score") && type != null)
				{
					scores.Add(new Entry { name = name, board = type, score = long.Parse(f["score"]), when = DateTime.UtcNow });
					return "[\"resp\",\"ok\"]";
				}
				if (r.HttpMethod == "GET" && type != null) return Json(Table("alltime", type));
				status = 400;
				return Json(new Dictionary<string, string> { { "error", "Unknown request." } });
		}
	}

	static int VersionInt(string version)
	{
		int result = 0;
		foreach (string part in (version ?? "0").Split('.')) result = result * 100 + int.Parse(part);
		return result;
	}

	/// <summary>Each player's best score on the board in the time window, highest first.</summary>
	List<Entry> Best(string filter, string board)
	{
		DateTime since = filter == "day" ? DateTime.UtcNow.AddDays(-1) : filter == "week" ? DateTime.UtcNow.AddDays(-7) : DateTime.MinValue;
		return scores.Where(e => e.board == board && e.when >= since).GroupBy(e => e.token ?? e.name)
			.Select(g => g.OrderByDescending(e => e.score).First()).OrderByDescending(e => e.score).ToList();
	}

	Dictionary<string, object> Table(string filter, string board)
	{
		return new Dictionary<string, object> { { "scores", Best(filter, board).Take(100).Select(e => new Dictionary<string, string> {
			{ "name", e.token != null ? users[e.token] : e.name }, { "score", e.score.ToString() } }).ToList() } };
	}

	public void Dispose() { if (listener.IsListening) listener.Close(); }
}
