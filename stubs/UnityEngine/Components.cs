// Stand-in for the Unity engine (not the engine itself): assets and components. Art and sound are
// blank placeholders with their properties; the legacy Animation plays clips over time and fires
// their events; the immediate-mode GUI answers the buttons the host clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		/// <summary>
		/// The bytes are the UTF-8 encoding of text in this stub, while Unity gives the asset's raw
		/// file bytes.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
		public TextAsset() { text = ""; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object
	{
		/// <summary>
		/// Every texture here reports 64 by 64 unless these fields are set, while Unity reports the
		/// real size of the image.
		/// </summary>
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture { }
	/// <summary>A blank movie: it plays for its duration (scaled time), then stops unless it loops.</summary>
	public class MovieTexture : Texture
	{
		bool playing;
		float started;
		public float duration = 10f;
		public bool loop;
		public bool isPlaying { get { return playing && (loop || Time.time - started < duration); } }
		public void Play() { playing = true; started = Time.time; }
	}
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}
	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub isPlaying stays true after a non-looping clip's length has passed, until
		/// Stop is called, unlike Unity, which clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Both one-shot calls do nothing in this stub, while Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}
	public enum AudioReverbPreset { Off, Generic, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar, CarpetedHallway, Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, Drugged, Dizzy, Psychotic, User }
	public class AudioReverbFilter : Behaviour { public AudioReverbPreset reverbPreset; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// Always true in this stub, while Unity gives true only while some camera sees the
		/// renderer.
		/// </summary>
		public bool isVisible { get { return true; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen; }

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

	public static class Physics
	{
		/// <summary>Nothing is hit: there is no physics scene.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// With no object tagged MainCamera, this stub falls back to any Camera, while Unity gives
		/// null; current is simply main here, while Unity gives the camera now rendering.
		/// </summary>
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g != null ? g.camera : (Camera)FindObjectOfType(typeof(Camera)); } }
		public static Camera current { get { return main; } }

		// A plain projection: one world unit is a hundredth of the screen height, centred on the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			// A perspective camera ignores fieldOfView here and uses a fixed half-height of 5
			// units, while Unity projects with the field of view.
			float scale = Screen.height / (2f * (orthographic ? orthographicSize : 5f));
			return new Vector3(Screen.width * 0.5f + d.x * scale, Screen.height * 0.5f + d.y * scale, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float scale = Screen.height / (2f * (orthographic ? orthographicSize : 5f));
			return transform.position + new Vector3((s.x - Screen.width * 0.5f) / scale, (s.y - Screen.height * 0.5f) / scale, s.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(s), transform.forward); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// Every element gets the full screen here, while Unity gives the element's own rectangle.
		/// </summary>
		public Rect GetScreenRect() { return new Rect(0, 0, Screen.width, Screen.height); }
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public int fontSize;
		public Vector2 pixelOffset;
	}
	public class GUITexture : GUIElement
	{
		public Color color = Color.gray;
		public Rect pixelInset;
	}
	public class GUISkin : ScriptableObject { }
	public class GUILayoutOption { }

	/// <summary>Immediate-mode GUI: nothing is drawn; a button is pressed in the frame the host clicks its label.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static bool Clicked(string label) { return label != null && EngineLoop.guiClicks.Contains(label); }
		public static void Label(Rect r, string text) { EngineLoop.guiText.Add(text); }
		public static void Box(Rect r, string text) { Label(r, text); }
		/// <summary>
		/// The value comes back unchanged because nothing is dragged in this stub, while Unity
		/// returns the slider's new position.
		/// </summary>
		public static float HorizontalSlider(Rect r, float value, float min, float max) { return value; }
	}
	public static class GUILayout
	{
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static bool Button(string text, params GUILayoutOption[] o) { EngineLoop.guiText.Add(text); return GUI.Clicked(text); }
	}
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	// ---- legacy animation ----

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public sealed class AnimationEvent
	{
		public string functionName, stringParameter;
		public float time, floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
		public AnimationState animationState;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled { get { return playing; } set { playing = value; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	/// <summary>Legacy Animation: clips play over scaled time (negative speed plays backwards), honour
	/// their wrap mode and send each AnimationEvent by SendMessage when its time is crossed.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;

		/// <summary>Art is missing: a clip the scene would hold is a blank placeholder made on first
		/// use. The host turns this off where the game adds the clips itself.</summary>
		public bool blankClips = true;

		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				if (s == null && blankClips) AddClip(new AnimationClip { name = name }, name);
				return states.FirstOrDefault(x => x.name == name);
			}
		}
		public void AddClip(AnimationClip c, string name)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { owner = this, name = name, clip = c, wrapMode = c.wrapMode });
		}
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public bool IsPlaying(string name) { return states.Any(s => s.name == name && s.playing); }

		public bool Play() { return Play(clip != null ? clip.name : states.Select(s => s.name).FirstOrDefault()); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Stop(o);
			if (!s.playing) s.time = s.speed < 0 ? s.length : 0f;
			s.playing = true;
			return true;
		}
		public bool Play(PlayMode mode) { return Play(clip != null ? clip.name : null, mode); }
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// The fade length is ignored and the clip starts at once, while Unity blends the clips
		/// over that time.
		/// </summary>
		public void CrossFade(string name, float fade) { Play(name); }
		public void CrossFade(string name, float fade, PlayMode mode) { Play(name, mode); }
		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = states.FirstOrDefault(x => x.name == name); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.playing = false; s.time = 0f; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// Sample does nothing here, while Unity applies the current animation state to the object.
		/// </summary>
		public void Sample() { }

		WrapMode Mode(AnimationState s) { WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode; return m == WrapMode.Default ? WrapMode.Once : m; }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToList())
			{
				if (!s.playing || dt == 0f) continue;
				// A clip starting forward fires its events at time 0 too.
				float from = s.time == 0f && s.speed > 0f ? -1e-6f : s.time, len = Mathf.Max(s.length, 1e-4f);
				s.time += dt * s.speed;
				WrapMode m = Mode(s);
				bool ended = s.time > len || s.time < 0f;
				Fire(s, from, Mathf.Clamp(s.time, 0f, len));
				if (!ended || destroyed) continue;
				if (m == WrapMode.Loop || m == WrapMode.PingPong)
				{
					float wrapped = Mathf.Repeat(s.time, len);
					Fire(s, s.speed > 0 ? -1e-6f : len + 1e-6f, wrapped);
					s.time = wrapped;
				}
				else if (m == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, len);
				else Stop(s);
			}
		}

		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events.ToList())
			{
				bool crossed = to >= from ? e.time > from && e.time <= to : e.time < from && e.time >= to;
				if (!crossed || gameObject.destroyed) continue;
				e.animationState = s;
				if (!EngineLoop.Send(gameObject, e.functionName, e) && e.messageOptions == SendMessageOptions.RequireReceiver)
					Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
			}
		}
	}

	/// <summary>Reads a ScriptableObject asset kept as JSON text in Resources into its public fields.</summary>
	internal static class ScriptableData
	{
		internal static Object Read(Type type, string json, string path)
		{
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = System.IO.Path.GetFileName(path);
			using (JsonDocument doc = JsonDocument.Parse(json)) Fill(o, doc.RootElement);
			return o;
		}

		static void Fill(object target, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(target, Value(f.FieldType, p.Value));
			}
		}

		static object Value(Type t, JsonElement e)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.GetString();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray)
			{
				JsonElement[] items = e.EnumerateArray().ToArray();
				Array a = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Value(t.GetElementType(), items[i]), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (JsonElement i in e.EnumerateArray()) l.Add(Value(t.GetGenericArguments()[0], i));
				return l;
			}
			if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(e.GetString(), t);
			object o = Activator.CreateInstance(t, true);
			Fill(o, e);
			return o;
		}
	}
}
