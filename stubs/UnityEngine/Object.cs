// Stand-in for the Unity engine (not the engine itself): objects, components, game objects and
// transforms as the game's scripts use them, run by EngineLoop (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o || o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { EngineLoop.Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { EngineLoop.Destroy(o, t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object o) { return EngineLoop.Clone(o, null, null); }
		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) { return EngineLoop.Clone(o, position, rotation); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		/// <summary>An array of the type asked for, as the engine gives, so that it casts to that type's array.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = type == typeof(GameObject) ? EngineLoop.LiveObjects().Where(g => g.activeInHierarchy).ToArray()
				: EngineLoop.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject != null ? mGameObject.name : base.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public Component[] GetComponents(Type t) { return gameObject.GetComponents(t); }

		public void SendMessage(string m) { gameObject.SendMessage(m); }
		public void SendMessage(string m, object v) { gameObject.SendMessage(m, v); }
		public void SendMessage(string m, SendMessageOptions o) { gameObject.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { gameObject.SendMessage(m, v, o); }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public NetworkView networkView { get { return gameObject.networkView; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		internal bool awoken, started, enabledCalled;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return EngineLoop.StartCoroutine(this, r as IEnumerator, methodName);
		}
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keepOnLoad, prefab;
		public int layer;
		/// <summary>
		/// Any string is taken as a tag here; Unity throws when a tag that is not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, EngineLoop.buildingPrefab) { }
		internal GameObject(string name, bool isPrefab)
		{
			this.name = name;
			prefab = isPrefab;
			components.Add(new Transform { mGameObject = this });
			if (!prefab) EngineLoop.objects.Add(this);
		}
		public GameObject(string name, params Type[] types) : this(name) { foreach (Type t in types) AddComponent(t); }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) EngineLoop.ActivityChanged(this, !was);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public Component AddComponent(Type t) { return EngineLoop.AddComponent(this, t); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c)); }
		public Component GetComponent(string t) { Type type = EngineLoop.FindType(t); return type == null ? null : GetComponent(type); }
		public Component[] GetComponents(Type t) { return components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform t in transform.children.ToArray())
				foreach (GameObject g in t.gameObject.Hierarchy(includeInactive)) yield return g;
		}
		public Component GetComponentInChildren(Type t) { return Hierarchy(false).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return Hierarchy(includeInactive).SelectMany(g => g.GetComponents(typeof(T))).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type t) { return Hierarchy(false).SelectMany(g => g.GetComponents(t)).ToArray(); }

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { SendMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
		public void SendMessage(string m, object v, SendMessageOptions o)
		{
			if (!EngineLoop.Send(this, m, v) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + m + " has no receiver!");
		}
		public void BroadcastMessage(string m) { BroadcastMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string m, object v) { BroadcastMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o)
		{
			bool any = false;
			foreach (GameObject g in Hierarchy(false).ToArray()) any |= EngineLoop.Send(g, m, v);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + m + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				GameObject root = EngineLoop.LiveObjects().FirstOrDefault(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]);
				Transform t = root == null ? null : root.transform.Find(parts[1]);
				return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
			}
			return EngineLoop.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// A tag that is not defined just matches nothing, giving null or an empty array in this
		/// stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// World position and rotation are kept across the change but world scale is not,
				// since localScale stays as it was; Unity also keeps the world scale as far as it
				// can.
				Vector3 p = position; Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (mParent != null) mParent.children.Add(this);
				position = p; rotation = r;
				if (was != gameObject.activeInHierarchy) EngineLoop.ActivityChanged(gameObject, !was);
			}
		}
		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent) if (t == p) return true; return false; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		/// <summary>
		/// Moves in the parent's space, so a parent scale other than one scales the step; Unity
		/// moves by the vector along the object's own axes in world units.
		/// </summary>
		public void Translate(Vector3 v) { localPosition += localRotation * v; }
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAroundLocal(Vector3 axis, float radians) { Rotate(axis, radians * Mathf.Rad2Deg); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void RotateAround(Vector3 axis, float radians) { rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis) * rotation; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class ExecuteInEditMode : Attribute { }
	public class RPC : Attribute { }
}
