using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads a scene by level name and carries out the steps a player takes.
/// </summary>
public class GameHost
{
	/// <summary>Where the game's web services are: GAME_SERVER, else the stand-in's port on this machine.</summary>
	public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8642";

	public GameHost()
	{
		EngineLoop.Reset();
		// Fields are matched by type and by a case-sensitive name suffix. A string field named
		// fightLevel adds its value; NUM_OPPONENTS and fields that are not strings do not.
		Application.levels = typeof(GLO).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.FieldType == typeof(string) && f.Name.EndsWith("Level")).Select(f => (string)f.GetValue(null)).ToArray();
		EngineLoop.sceneBuilder = Scenes.Build;
		Scenes.RegisterPrefabs();
		// Every URL the game calls goes to the server stand-in on this machine.
		WWW.server = ServerUrl;
		string port = Environment.GetEnvironmentVariable("GAME_NET_PORT");
		// If the variable is unset, the port is left as it is. If it is set, it must parse as an
		// int, or int.Parse throws and no host is made.
		if (port != null) NetConstants.networkingPort = int.Parse(port);
	}

	public string Scene { get { return Application.loadedLevelName; } }

	public void Start(string scene)
	{
		// A fight or loader scene asked for directly, with no opponent chosen yet, is first set up
		// as the save's next career fight. The test is for an empty name, not a null one.
		if ((scene == GLO.fightLevel || scene == GLO.loaderLevel) && GameSession.nextOpponentName == string.Empty)
			CareerFight();
		// A null or empty scene loads the splash level, as when Program is given only steps.
		EngineLoop.LoadLevelNow(string.IsNullOrEmpty(scene) ? GLO.splashLevel : scene);
	}

	/// <summary>A fight started on its own is the save's next story fight, as the main menu sets it up.</summary>
	static void CareerFight()
	{
		PlayerProfile.LoadProfile(1);
		// The match index is clamped to the last opponent: were NUM_OPPONENTS 12 and currentMatch
		// 15, match would be 11. Stage and opponent are read at the same index, so they belong
		// together.
		int match = Mathf.Min(PlayerProfile.currentMatch, GLO.NUM_OPPONENTS - 1);
		GameSession.activeProfileIndex = 1;
		GameSession.fightType = GameType.STORY;
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[match];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[match];
	}

	/// <summary>Carries out one step; false when the game should stop.</summary>
	public bool Step(string step)
	{
		// Only the first colon splits, so the rest stays whole: "hold:Space:1.5" gives "hold" and
		// "Space:1.5", and a bare "show" gives an empty argument.
		string[] p = step.Split(new[] { ':' }, 2);
		string arg = p.Length > 1 ? p[1] : "";
		switch (p[0])
		{
			case "key":
				// Press and release each get their own frame, so the game sees the key down for
				// exactly one frame before it comes up.
				Input.Queue(Key(arg), true);
				EngineLoop.Frame();
				Input.Queue(Key(arg), false);
				EngineLoop.Frame();
				break;
			case "hold":
				// The seconds follow the last colon: "Space:0.25" holds Space for 0.25 seconds.
				// The invariant culture makes a dot the decimal separator on any locale.
				int colon = arg.LastIndexOf(':');
				KeyCode held = Key(arg.Substring(0, colon));
				Input.Queue(held, true);
				EngineLoop.Run(float.Parse(arg.Substring(colon + 1), System.Globalization.CultureInfo.InvariantCulture));
				Input.Queue(held, false);
				EngineLoop.Frame();
				break;
			case "down":
			case "up":
				// The key stays pressed across later steps until a matching up step releases it.
				Input.Queue(Key(arg), p[0] == "down");
				EngineLoop.Frame();
				break;
			case "click":
				// GameObject.Find finds only active objects, so a button under a hidden panel is
				// reported rather than clicked.
				GameObject target = GameObject.Find(arg);
				if (target == null) Console.WriteLine("[host] no active object named " + arg);
				else
				{
					// As a mouse click: the pressed object becomes the selection, then press, release, click.
					UICamera.selectedObject = target;
					target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					// OnMouseDown is sent only to objects that have a collider.
					if (target.collider != null) target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
					EngineLoop.Frame();
				}
				break;
			case "gui":
				EngineLoop.guiClicks.Add(arg);
				EngineLoop.Frame();
				break;
			case "add":
				// "add:Type" makes a new object named after the type. "add:Type:Object" adds the
				// script to an existing active object. The type name is looked up in the game's
				// assembly.
				string[] names = arg.Split(new[] { ':' }, 2);
				Type type = typeof(GLO).Assembly.GetType(names[0]);
				GameObject onto = names.Length > 1 ? GameObject.Find(names[1]) : new GameObject(names[0]);
				if (type == null || !typeof(Component).IsAssignableFrom(type) || onto == null) Console.WriteLine("[host] no script or object for " + arg);
				else
				{
					Scenes.Fill(onto.AddComponent(type));
					EngineLoop.Frame();
				}
				break;
			case "wait":
				EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				// Newlines are escaped so each reported item stays on one output line.
				foreach (string line in Labels()) Console.WriteLine("[label] " + line);
				foreach (string line in EngineLoop.guiText) Console.WriteLine("[gui] " + line.Replace("\n", "\\n"));
				Console.WriteLine("[time] " + Time.time.ToString("0.00") + " scale " + Time.timeScale);
				if (UICamera.selectedObject != null) Console.WriteLine("[selected] " + UICamera.selectedObject.name + (NGUITools.GetActive(UICamera.selectedObject) ? "" : " (hidden)"));
				foreach (UIFilledSprite bar in UnityEngine.Object.FindObjectsOfType(typeof(UIFilledSprite)))
					Console.WriteLine("[bar] " + bar.name + ": " + bar.fillAmount.ToString("0.00"));
				foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType(typeof(UISlider)))
					Console.WriteLine("[bar] " + slider.name + ": " + slider.sliderValue.ToString("0.00"));
				// Only enabled sprites with a sprite name under character outfitters are listed,
				// which shows the gear a character wears.
				foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(CharacterOutfitter)).SelectMany(o => ((Component)o).GetComponentsInChildren<UISprite>()).Where(s => s.enabled && s.spriteName != ""))
					Console.WriteLine("[sprite] " + sprite.name + ": " + sprite.spriteName);
				foreach (UIPopupList list in UnityEngine.Object.FindObjectsOfType(typeof(UIPopupList)))
					Console.WriteLine("[list] " + list.name + ": " + list.selection + (list.isOpen ? " (open at " + list.highlighted + ")" : ""));
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("[host] unknown step " + step);
				break;
		}
		// Every step except quit lets the run continue until something has asked EngineLoop to
		// quit.
		return !EngineLoop.QuitRequested;
	}

	static KeyCode Key(string name)
	{
		KeyCode k = Input.KeyFromName(name);
		if (k == KeyCode.None) Console.WriteLine("[host] unknown key " + name);
		return k;
	}

	/// <summary>The text of every active, enabled UILabel and GUIText, as "Object: text".</summary>
	public static string[] Labels()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.enabled && l.text != "").Select(l => l.name + ": " + l.text)
			.Concat(UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled && t.text != "").Select(t => t.name + ": " + t.text))
			.Select(line => line.Replace("\n", "\\n")).ToArray();
	}

	public void Quit()
	{
		EngineLoop.Quit();
	}
}
