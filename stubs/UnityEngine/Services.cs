// Stand-in for the Unity engine (not the engine itself): time, input from the host, application
// and screen, PlayerPrefs and Resources on disk, Debug to standard output, WWW over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime, exactRealtime;
		public static float time { get { return (float)exactTime; } }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get { return (float)exactRealtime; } }
		public static int frameCount { get; private set; }
		internal static void Reset() { exactTime = 0; deltaTime = 0; timeScale = 1f; exactRealtime = 0; frameCount = 0; }
		internal static void Advance(float step)
		{
			frameCount++;
			// Real time advances by the fixed step, not by the clock; Unity's realtimeSinceStartup
			// follows the wall clock.
			exactRealtime += step;
			deltaTime = step * timeScale;
			exactTime += (double)step * timeScale;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		/// <summary>
		/// No touches are ever reported, so GetTouch throws for every index; Unity gives the
		/// device's current touches.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); }
		/// <summary>
		/// Cleared keys stay released until the host presses them again; Unity zeroes input for one
		/// frame only.
		/// </summary>
		public static void ResetInputAxes() { held.Clear(); down.Clear(); up.Clear(); }

		/// <summary>Presses (true) or releases (false) a key from the next frame on; called by the host.</summary>
		public static void Queue(KeyCode key, bool pressed) { queued.Add(new KeyValuePair<KeyCode, bool>(key, pressed)); }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			// One change per key a frame, so a press and its release fall in two frames.
			HashSet<KeyCode> seen = new HashSet<KeyCode>();
			foreach (KeyValuePair<KeyCode, bool> k in queued.ToList())
			{
				if (!seen.Add(k.Key)) continue;
				queued.Remove(k);
				if (k.Value && held.Add(k.Key)) down.Add(k.Key);
				if (!k.Value && held.Remove(k.Key)) up.Add(k.Key);
			}
		}

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }

		/// <summary>The key for a KeyCode name or a Unity key name ("a", "space", "left").</summary>
		public static KeyCode KeyFromName(string name)
		{
			KeyCode k;
			if (Enum.TryParse(name, true, out k)) return k;
			if (Enum.TryParse(name.Replace(" ", "") + "Arrow", true, out k)) return k;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			return KeyCode.None;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		RightApple = 309, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316,
		SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
		Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		static string dataPath;
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static int targetFrameRate = -1;
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the machine; Unity reports the platform it
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The scene names in build order; set by the host.</summary>
		public static string[] levels = new string[0];

		/// <summary>One folder for saves and prefs: GAME_DATA_PATH, else a folder under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					if (string.IsNullOrEmpty(dataPath)) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boxing-game");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}

		internal static int LevelIndex(string name) { return Array.IndexOf(levels, name); }
		public static void LoadLevel(string name) { EngineLoop.pendingLevel = name; }
		/// <summary>
		/// Only prints the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void Quit() { Console.WriteLine("[Quit]"); EngineLoop.quitRequested = true; }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static bool fullScreen;
		public static bool showCursor = true, lockCursor;
		/// <summary>
		/// Gives the window size at a fixed 60 Hz; Unity gives the display's current mode, which in
		/// a window is the desktop's.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Resolution[] resolutions
		{
			get
			{
				// A fixed list; Unity lists the modes the monitor supports.
				return new[] { new Resolution { width = 800, height = 600, refreshRate = 60 }, new Resolution { width = 960, height = 640, refreshRate = 60 },
					new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			}
		}
		public static void SetResolution(int w, int h, bool full) { SetResolution(w, h, full, 0); }
		/// <summary>
		/// Only stores the values and ignores the refresh rate; Unity changes the actual window or
		/// display mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int hz) { width = w; height = h; fullScreen = full; }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int l) { level = l; }
		public static void SetQualityLevel(int l, bool applyExpensiveChanges) { level = l; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// The machine name in this stub; Unity gives an identifier derived from the hardware.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	/// <summary>Kept in persistentDataPath/playerprefs.txt, one "key\ttype\tvalue" line each.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] p = line.Split(new[] { '\t' }, 3);
							if (p.Length < 3) continue;
							string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
							values[p[0]] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		/// <summary>
		/// Each set rewrites the file at once; Unity writes preferences to disk on Save or on
		/// quitting.
		/// </summary>
		static void Set(string key, object v) { Values[key] = v; Save(); }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static int GetInt(string key, int d) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string key, float d) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : d; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : d; }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save()
		{
			if (values == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
				sb.Append(kv.Key).Append('\t').Append(type).Append('\t').Append(v).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string root;

		/// <summary>The Resources folder: GAME_RESOURCES, else the one beside Game.csproj above the working or program folder.</summary>
		public static string RootPath
		{
			get
			{
				if (root != null) return root;
				root = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); root == null && d != null; d = d.Parent)
						if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) root = Path.Combine(d.FullName, "Resources");
				return root ?? "Resources";
			}
			set { root = value; }
		}

		/// <summary>Registers what Resources.Load returns for a prefab path; called by the host.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; loaded.Remove(path + "|prefab"); }

		internal static void Reset() { loaded.Clear(); }

		/// <summary>The path a loaded prefab was registered under.</summary>
		internal static string PathOf(Object prefab)
		{
			return loaded.Where(kv => kv.Value == prefab && kv.Key.EndsWith("|prefab")).Select(kv => kv.Key.Substring(0, kv.Key.Length - 7)).FirstOrDefault();
		}

		static string TextFile(string path)
		{
			string dir = Path.Combine(RootPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Func<GameObject> build;
			Object o;
			if ((type == typeof(Object) || type == typeof(GameObject)) && prefabBuilders.TryGetValue(path, out build))
			{
				if (!loaded.TryGetValue(path + "|prefab", out o)) loaded[path + "|prefab"] = o = EngineLoop.Prefab(build);
				return o;
			}
			string file = TextFile(path);
			// A blank animation clip: an .anim file holding its length in seconds.
			if (file != null && file.EndsWith(".anim") && (type == typeof(Object) || type == typeof(AnimationClip)))
				return new AnimationClip { name = Path.GetFileName(path), length = float.Parse(File.ReadAllText(file), System.Globalization.CultureInfo.InvariantCulture) };
			if (type == typeof(Object) || type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))
			{
				if (file != null)
				{
					TextAsset text = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
					return type == typeof(Object) || type == typeof(TextAsset) ? text : (Object)ScriptableData.Read(type, text.text, path);
				}
				return null;
			}
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			// Art is missing: a texture, material, sound or atlas is a blank placeholder named after its path.
			if (!loaded.TryGetValue(path + "|" + type.Name, out o))
			{
				// Unity's Load gives null when no asset exists at the path; this stub makes a
				// blank object of the type for any path.
				o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
				loaded[path + "|" + type.Name] = o;
			}
			return o;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// Does nothing in this stub; Unity frees the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object o) { }
	}

	public static class Debug
	{
		/// <summary>
		/// Always false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object m) { Console.WriteLine(m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
		public static void LogError(object m) { Console.WriteLine("Error: " + m); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		/// <summary>
		/// Both overloads draw nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
	}

	/// <summary>A real HTTP request through HttpClient; a coroutine that yields it waits until it is done.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;

		/// <summary>Where requests go: the stand-in server on this machine, or where the host points it.</summary>
		public static string server = "http://127.0.0.1:8642";

		/// <summary>An address off this machine goes to the server instead, path and query kept.</summary>
		public static string Route(string address)
		{
			Uri uri;
			// Unlike Unity, which fetches the address as given, every address off this machine is
			// sent to server.
			if (!Uri.TryCreate(address, UriKind.Absolute, out uri) || uri.IsLoopback) return address;
			return server.TrimEnd('/') + uri.PathAndQuery;
		}
		public string url { get; private set; }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			HttpContent content = form == null ? null : new FormUrlEncodedContent(form.fields);
			task = Fetch(content == null ? new HttpRequestMessage(HttpMethod.Get, Route(url)) : new HttpRequestMessage(HttpMethod.Post, Route(url)) { Content = content });
		}
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Route(url));
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null) foreach (KeyValuePair<string, string> h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = Fetch(req);
		}

		async Task Fetch(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(req).ConfigureAwait(false))
				{
					bytes = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					text = Encoding.UTF8.GetString(bytes);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
				text = "";
				bytes = new byte[0];
			}
		}

		internal void Wait() { try { task.Wait(TimeSpan.FromSeconds(15)); } catch (AggregateException) { } }
		public bool isDone { get { return task.IsCompleted; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		/// <summary>
		/// Does nothing in this stub; Unity aborts the request and frees it.
		/// </summary>
		public void Dispose() { }
	}
}
