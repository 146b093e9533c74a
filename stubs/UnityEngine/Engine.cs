// Stand-in for the Unity engine (not the engine itself): the player loop that the host drives.
// Lifecycle messages, SendMessage by reflection, coroutines, Invoke, Destroy and LoadLevel at the
// end of the frame, fixed-step time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int readyFrame;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		internal double until = -1;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>The engine's player loop, driven by the host one fixed step at a time.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static bool buildingPrefab;
		static bool holdAwake;
		internal static string pendingLevel;
		internal static bool quitRequested;

		/// <summary>Seconds of game time per frame at time scale 1.</summary>
		public static float step = 1f / 30f;
		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>Labels the host clicks with the immediate-mode GUI this frame.</summary>
		public static readonly HashSet<string> guiClicks = new HashSet<string>();
		/// <summary>The text the immediate-mode GUI showed in the last frame.</summary>
		public static readonly List<string> guiText = new List<string>();

		class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }

		public static bool QuitRequested { get { return quitRequested; } }

		/// <summary>Forgets every object and all state, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			pendingLevel = null; quitRequested = false; guiClicks.Clear();
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Resources.Reset(); Network.Disconnect();
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		/// <summary>Runs build with new game objects kept out of the scene as prefabs.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { return build(); } finally { buildingPrefab = was; }
		}

		/// <summary>Runs build with Awake held back, as a scene's objects get their fields before any Awake.</summary>
		public static void BuildScene(Action build)
		{
			bool was = holdAwake;
			holdAwake = true;
			try { build(); } finally { holdAwake = was; }
			if (was) return;
			foreach (GameObject g in LiveObjects().Where(Live))
				foreach (Component c in g.components.ToArray()) if (Live(g)) Wake(c);
		}

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		public static GameObject[] Roots() { return LiveObjects().Where(g => g.transform.parent == null).ToArray(); }

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		static bool Live(GameObject g) { return !g.prefab && !g.destroyed && g.activeInHierarchy; }

		internal static Component AddComponent(GameObject go, Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
			if (t == typeof(Transform)) return go.transform;
			Component c = (Component)Activator.CreateInstance(t, true);
			c.mGameObject = go;
			go.components.Add(c);
			if (Live(go) && !holdAwake) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.enabledCalled && !c.destroyed && Live(c.gameObject)) { b.enabledCalled = true; Call(b, "OnEnable"); }
		}

		static void Sleep(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.enabledCalled) return;
			b.enabledCalled = false;
			Call(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.mGameObject == null || !Live(b.gameObject)) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		internal static void ActivityChanged(GameObject go, bool nowActive)
		{
			if (go.prefab || nowActive && holdAwake) return;
			foreach (GameObject g in go.Hierarchy(true).Where(h => h == go || h.activeSelf).ToArray())
				foreach (Component c in g.components.ToArray())
				{
					if (nowActive) Wake(c);
					else
					{
						Sleep(c);
						coroutines.RemoveAll(r => r.owner == c);
					}
				}
		}

		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			string key = t.FullName + "." + name + (arg == null ? "" : ":" + arg.GetType().FullName);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type s = t; s != null && found == null; s = s.BaseType)
			{
				MethodInfo[] ms = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 1 && arg is AnimationEvent);
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message method on one behaviour; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name, arg);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				object a = arg;
				AnimationEvent e = arg as AnimationEvent;
				Type p = m.GetParameters()[0].ParameterType;
				if (e != null && !p.IsInstanceOfType(e))
					a = p == typeof(string) ? e.stringParameter : p == typeof(int) ? e.intParameter : p == typeof(float) ? (object)e.floatParameter : e.objectReferenceParameter;
				args = new[] { a };
			}
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return true; }
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.prefab && !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, arg);
			return any;
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.Where(r => r.owner == owner && (name == null || r.methodName == name))) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine c)
		{
			c.wait = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) w.until = Time.exactTime + w.seconds;
				c.wait = y;
				c.readyFrame = Time.frameCount + 1;
				return;
			}
			c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			// A wait ends in the frame whose time reaches it, within rounding.
			if (c.wait is WaitForSeconds) return Time.exactTime >= ((WaitForSeconds)c.wait).until - 1e-6;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) { ((WWW)c.wait).Wait(); return true; }
			return Time.frameCount >= c.readyFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.owner.destroyed || !Live(c.owner.gameObject)) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.exactTime + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == owner && i.method == method); }

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.exactTime < i.due - 1e-6 || !i.owner.enabled || !Live(i.owner.gameObject)) continue;
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- destroy, instantiate, levels ----

		internal static void Destroy(Object o, float t)
		{
			if ((object)o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.Skip(1).ToArray()) DestroyNow(c);
				go.transform.destroyed = go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = o as Component;
			// A Transform is skipped silently and is not marked destroyed in this stub, while
			// Unity logs an error that a Transform can't be destroyed.
			if (comp is Transform) return;
			if (comp != null && !comp.gameObject.prefab)
			{
				if (Live(comp.gameObject)) Sleep(comp);
				if (comp is Behaviour && ((Behaviour)comp).awoken) Call(comp, "OnDestroy");
				coroutines.RemoveAll(c => c.owner == comp);
				invokes.RemoveAll(i => i.owner == comp);
				comp.gameObject.components.Remove(comp);
			}
			o.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Objects that are neither a GameObject nor a Component come back as the same instance
			// in this stub, while Unity's Instantiate returns a new copy.
			if (source == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy) ActivityChanged(copy, true);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, buildingPrefab) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (parent != null) { parent.children.Add(ct); typeof(Transform).GetField("mParent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ct, parent); }
			foreach (Component c in source.components.Skip(1))
			{
				// The shallow copy keeps every field, private and non-serialized ones too, and
				// shares lists and other reference-type values with the source, unlike Unity's
				// Instantiate. Unity copies serialized fields by value, including arrays and
				// lists. Only direct fields and Object arrays are then remapped to the new
				// hierarchy, where Unity remaps serialized lists as well.
				Component n = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				n.mGameObject = copy;
				Behaviour b = n as Behaviour;
				if (b != null) { b.awoken = false; b.started = false; b.enabledCalled = false; }
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, ct, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c), n;
					if (v != null && map.TryGetValue(v, out n)) f.SetValue(c, n);
					else if (v is Object[] && ((Object[])v).Any(map.ContainsKey))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out n)) a.SetValue(n, i);
						f.SetValue(c, a);
					}
				}
		}

		/// <summary>Destroys the scene's objects and builds the named scene at once.</summary>
		public static void LoadLevelNow(string name)
		{
			pendingLevel = null;
			foreach (GameObject g in LiveObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(g);
			coroutines.RemoveAll(c => c.owner.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = Application.LevelIndex(name);
			Console.WriteLine("[scene] " + name);
			if (sceneBuilder != null) BuildScene(delegate { sceneBuilder(name); });
			foreach (GameObject g in LiveObjects().Where(g => g.keepOnLoad))
				foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Call(c, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return LiveObjects().Where(Live).SelectMany(g => g.components).OfType<Behaviour>().ToList();
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (!b.destroyed && b.enabled && b.started && Live(b.gameObject)) Call(b, message);
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Time.Advance(step);
			Input.BeginFrame();
			Network.Update();
			foreach (Behaviour b in Behaviours())
				if (!b.started && b.enabled && !b.destroyed && Live(b.gameObject)) { b.started = true; Call(b, "Start"); }
			Each("Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Animation a in Behaviours().OfType<Animation>().ToList()) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			guiText.Clear();
			Each("OnGUI");
			guiClicks.Clear();
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null) LoadLevelNow(pendingLevel);
		}

		/// <summary>Runs frames until the given seconds of game time have passed or the game quits.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / step));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		public static void Quit()
		{
			foreach (Behaviour b in Behaviours()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
