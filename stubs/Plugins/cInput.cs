// Replacement for the cInput key-binding plug-in (not the original): named actions bound to one or
// two keys, read from the engine's Input, kept in PlayerPrefs; ChangeKey by index scans for the next
// key pressed. Its key menu (ShowMenu) is only a flag here: nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Key names as cInput takes them: a KeyCode name, or a joystick axis.</summary>
public static class Keys
{
	public const string None = "None";
	public const string Space = "Space";
	public const string UpArrow = "UpArrow";
	public const string DownArrow = "DownArrow";
	public const string LeftArrow = "LeftArrow";
	public const string RightArrow = "RightArrow";
	public const string Joystick1Button0 = "Joystick1Button0";
	public const string Joystick1Button1 = "Joystick1Button1";
	public const string Joystick1Button2 = "Joystick1Button2";
	public const string Joystick1Button4 = "Joystick1Button4";
	public const string Joystick1Button5 = "Joystick1Button5";
	public const string Joy1Axis1Negative = "Joy1 Axis 1-";
	public const string Joy1Axis1Positive = "Joy1 Axis 1+";
	public const string Joy1Axis2Negative = "Joy1 Axis 2-";
	public const string Joy1Axis2Positive = "Joy1 Axis 2+";
}

public class cInput : MonoBehaviour
{
	class Binding { public string name; public string[] keys = new string[2], defaults = new string[2]; }

	static readonly List<Binding> bindings = new List<Binding>();
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
	static cInput instance;
	static int scanIndex = -1, scanOption;

	public static GUISkin cSkin;

	public static int length { get { Init(); return bindings.Count; } }
	public static bool scanning { get { return scanIndex >= 0; } }

	/// <summary>Makes the object that scans for keys; the bindings come from SetKey and PlayerPrefs.</summary>
	public static void Init()
	{
		if (instance != null) return;
		GameObject go = new GameObject("cInput");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<cInput>();
	}

	static Binding Find(string action) { return bindings.FirstOrDefault(b => b.name == action); }

	static void Load(Binding b)
	{
		string saved = PlayerPrefs.GetString("cInput_" + b.name, null);
		if (saved != null) b.keys = saved.Split('|');
	}

	static void Save(Binding b) { PlayerPrefs.SetString("cInput_" + b.name, b.keys[0] + "|" + b.keys[1]); }

	/// <summary>Defines an action with its default keys; a binding saved earlier wins.</summary>
	public static void SetKey(string action, string primary) { SetKey(action, primary, Keys.None); }
	public static void SetKey(string action, string primary, string secondary)
	{
		Init();
		if (Find(action) != null) return;
		Binding b = new Binding { name = action, defaults = new[] { primary, secondary }, keys = new[] { primary, secondary } };
		Load(b);
		bindings.Add(b);
	}

	public static void ChangeKey(string action, string primary) { ChangeKey(action, primary, Keys.None); }
	public static void ChangeKey(string action, string primary, string secondary)
	{
		Binding b = Find(action);
		if (b == null) { SetKey(action, primary, secondary); b = Find(action); }
		b.keys = new[] { primary, secondary };
		Save(b);
	}

	/// <summary>Binds the next key pressed to option 1 or 2 of the action at index.</summary>
	public static void ChangeKey(int index, int option)
	{
		Init();
		scanIndex = index;
		scanOption = Mathf.Clamp(option, 1, 2);
	}

	public static void SetAxis(string axis, string negativeAction, string positiveAction) { axes[axis] = new[] { negativeAction, positiveAction }; }

	public static string GetText(string action) { return GetText(action, 1); }
	public static string GetText(string action, int column)
	{
		Binding b = Find(action);
		return b == null ? "" : column == 0 ? b.name : b.keys[Mathf.Clamp(column, 1, 2) - 1];
	}
	public static string GetText(int index, int column)
	{
		return index < 0 || index >= bindings.Count ? "" : GetText(bindings[index].name, column);
	}

	public static KeyCode ConvertString2Key(string key)
	{
		if (string.IsNullOrEmpty(key)) return KeyCode.None;
		KeyCode k;
		return Enum.TryParse(key, out k) ? k : KeyCode.None;
	}

	static bool Test(string action, Func<KeyCode, bool> test)
	{
		Binding b = Find(action);
		return b != null && !scanning && b.keys.Any(k => ConvertString2Key(k) != KeyCode.None && test(ConvertString2Key(k)));
	}
	public static bool GetKey(string action) { return Test(action, Input.GetKey); }
	public static bool GetKeyDown(string action) { return Test(action, Input.GetKeyDown); }

	public static float GetAxis(string axis)
	{
		string[] a;
		if (!axes.TryGetValue(axis, out a)) return 0f;
		return (GetKey(a[1]) ? 1f : 0f) - (GetKey(a[0]) ? 1f : 0f);
	}

	/// <summary>Puts every action back on its default keys.</summary>
	public static void ResetInputs()
	{
		foreach (Binding b in bindings)
		{
			b.keys = (string[])b.defaults.Clone();
			Save(b);
		}
	}

	/// <summary>Takes the joysticks' resting positions; there are none here.</summary>
	public static void Calibrate() { }

	public static void ShowMenu(bool show) { }

	void Update()
	{
		if (!scanning) return;
		foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
			if (k != KeyCode.None && Input.GetKeyDown(k))
			{
				Binding b = scanIndex < bindings.Count ? bindings[scanIndex] : null;
				if (b != null && k != KeyCode.Escape)
				{
					b.keys[scanOption - 1] = k.ToString();
					Save(b);
				}
				scanIndex = -1;
				return;
			}
	}
}
