// Replacement for the NGUI 2.x menu plug-in (not NGUI itself): the widgets keep their values,
// tweens and ActiveAnimation run over time, buttons and lists send their messages, UICamera moves
// the key selection. Nothing is drawn. The project's own UIButton, UIViewport and
// LanguageSelection are not defined here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay, IgnoreDisabledState }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, DoNothing = DoNotDisable }
	public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse }
}


public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>
	/// Empty in this stub; in NGUI it snaps the widget to whole pixels and, for sprites and labels,
	/// to their natural size.
	/// </summary>
	public virtual void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour
{
}


public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}
public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { public float fillAmount = 1f; }

public class UITexture : UIWidget
{
	public Material material;
	public Texture mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Always zero in this stub, while NGUI returns the shift that brings the given bounds inside
	/// the panel's clipped area.
	/// </summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f), pressed = Color.grey;
	public float duration = 0.2f;
	protected Color mColor;
	protected bool mStarted, mHighlighted;

	public Color defaultColor { get { Init(); return mColor; } set { mStarted = true; mColor = value; } }

	void Init()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		mColor = w != null ? w.color : Color.white;
	}
	protected virtual void OnEnable() { Init(); }
	protected virtual void OnDisable() { }
	protected virtual void OnHover(bool isOver) { if (enabled) { Init(); TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor); mHighlighted = isOver; } }
	/// <summary>
	/// Release always tweens back to the default colour, while NGUI returns to the hover colour if
	/// the pointer is still over the button.
	/// </summary>
	protected virtual void OnPress(bool isPressed) { if (enabled) { Init(); TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor); } }
}

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// This stub has no OnDoubleClick handler, so that trigger never sends, unlike NGUI.
	/// </summary>
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
	void OnHover(bool isOver) { if (trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut)) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren) target.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Arrow keys move the selection between buttons; the first selected one is chosen on start.</summary>
public class UIButtonKeys : MonoBehaviour
{
	public bool startsSelected;
	public UIButtonKeys selectOnClick, selectOnUp, selectOnDown, selectOnLeft, selectOnRight;

	protected virtual void Start() { Select(); }
	protected virtual void OnEnable() { Select(); }
	void Select() { if (startsSelected && (UICamera.selectedObject == null || !NGUITools.GetActive(UICamera.selectedObject))) UICamera.selectedObject = gameObject; }

	protected virtual void OnKey(KeyCode key)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		// An open popup list takes the arrows itself.
		UIPopupList list = GetComponent<UIPopupList>();
		if (list != null && list.isOpen) return;
		UIButtonKeys next = key == KeyCode.LeftArrow ? selectOnLeft : key == KeyCode.RightArrow ? selectOnRight
			: key == KeyCode.UpArrow ? selectOnUp : key == KeyCode.DownArrow ? selectOnDown : null;
		if (next != null && NGUITools.GetActive(next.gameObject)) UICamera.selectedObject = next.gameObject;
	}
	protected virtual void OnClick() { if (enabled && selectOnClick != null) UICamera.selectedObject = selectOnClick.gameObject; }
}

/// <summary>Sends the UI events: the selected object gets OnKey for arrows and OnClick for the submit key.</summary>
public class UICamera : MonoBehaviour
{
	static GameObject mSelected;
	public static GameObject hoveredObject;
	public static UICamera current;
	public bool useMouse = true, useTouch = true, useKeyboard = true, useController = true;
	public KeyCode submitKey0 = KeyCode.Return, submitKey1 = KeyCode.JoystickButton0, cancelKey0 = KeyCode.Escape, cancelKey1 = KeyCode.JoystickButton1;

	public static UICamera eventHandler { get { return (UICamera)FindObjectOfType(typeof(UICamera)); } }

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			if (mSelected != null) mSelected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSelected = value;
			if (mSelected != null) mSelected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Gives the first UICamera found whatever the layer, while NGUI picks the one whose camera
	/// renders that layer.
	/// </summary>
	public static UICamera FindCameraForLayer(int layer) { return eventHandler; }
	public static void Notify(GameObject go, string funcName, object obj) { if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver); }

	void Awake() { current = this; }

	/// <summary>
	/// Only keys are read here: useMouse and useTouch are ignored, and no hover, press or drag
	/// comes from a pointer.
	/// </summary>
	void Update()
	{
		if (!useKeyboard && !useController || mSelected == null || !NGUITools.GetActive(mSelected)) return;
		// Escape is fixed in this list; cancelKey0 and cancelKey1 are never read, while NGUI sends
		// OnKey(Escape) for either cancel key.
		foreach (KeyCode k in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Escape, KeyCode.Tab })
			if (Input.GetKeyDown(k)) Notify(mSelected, "OnKey", k);
		if (Input.GetKeyDown(submitKey0) || Input.GetKeyDown(submitKey1))
		{
			GameObject go = mSelected;
			// Press, release and click all go out on the frame the key goes down, while NGUI sends
			// the release and the click when the key comes up.
			Notify(go, "OnPress", true);
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	/// <summary>
	/// repositionNow is never read, as this stub has no Update, so Reposition runs only on Start or
	/// when called; NGUI repositions on its next update when the flag is set.
	/// </summary>
	public bool repositionNow, sorted, hideInactive = true;

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

	/// <summary>Lays the children out in cells, sorted by name when asked.</summary>
	public void Reposition()
	{
		List<Transform> list = transform.Cast<Transform>().Where(t => !hideInactive || NGUITools.GetActive(t.gameObject)).ToList();
		if (sorted) list.Sort(SortByName);
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, 0) : new Vector3(cellWidth * y, -cellHeight * x, 0);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
	void Start() { Reposition(); }
}


public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(1, 0, 0);
	public Vector3 currentMomentum = Vector3.zero;
	/// <summary>
	/// A fixed unit box at the panel's position, while NGUI measures the bounds of the widgets
	/// inside the panel.
	/// </summary>
	public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	public void ResetPosition() { transform.localPosition = Vector3.zero; currentMomentum = Vector3.zero; }
}

public class UIDragPanelContents : MonoBehaviour { public UIDraggablePanel draggablePanel; }

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * strength);
		if ((transform.localPosition - target).magnitude < 0.001f) { transform.localPosition = target; enabled = false; }
	}
}

public class UIScrollBar : MonoBehaviour
{
	/// <summary>
	/// A plain field here: setting it moves nothing and sends no functionName message, unlike
	/// NGUI's scroll bar.
	/// </summary>
	public float scrollValue;
	public GameObject eventReceiver;
	public string functionName = "OnScroll";
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public int numberOfSteps;
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (mValue == v) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Left and right move the thumb by a step.</summary>
	void OnKey(KeyCode key)
	{
		float step = numberOfSteps > 1 ? 1f / (numberOfSteps - 1) : 0.125f;
		if (key == KeyCode.LeftArrow) sliderValue = mValue - step;
		else if (key == KeyCode.RightArrow) sliderValue = mValue + step;
	}
}

public class UICheckbox : MonoBehaviour
{
	static public UICheckbox current;
	public UISprite checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked = true, mStarted;

	public bool isChecked { get { return mStarted ? mChecked : startsChecked; } set { Set(value); } }

	void Awake() { mChecked = startsChecked; }
	/// <summary>Sends the starting state to the receiver, as NGUI does.</summary>
	void Start() { mStarted = true; mChecked = startsChecked; if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f; Notify(); }
	void OnClick() { if (enabled && (optionCanBeNone || !mChecked || radioButtonRoot == null)) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted) { mChecked = startsChecked = state; return; }
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
			foreach (UICheckbox cb in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this) cb.Set(false);
		mChecked = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		Notify();
	}

	void Notify()
	{
		current = this;
		GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public UILabel textLabel;
	string mSelection;
	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (textLabel != null) textLabel.text = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
		}
	}

	public bool isOpen { get; private set; }
	int mHighlight;
	/// <summary>The item up and down have moved to while the list is open.</summary>
	public string highlighted { get { return isOpen ? items[mHighlight] : null; } }

	/// <summary>A click opens the list at the current item; a click on the open list picks the highlighted one.</summary>
	void OnClick()
	{
		if (!isOpen && items.Count > 0) { isOpen = true; mHighlight = Mathf.Max(0, items.IndexOf(mSelection)); }
		else if (isOpen) { isOpen = false; selection = items[mHighlight]; }
	}

	void OnKey(KeyCode key)
	{
		if (!isOpen) return;
		if (key == KeyCode.UpArrow) mHighlight = Mathf.Max(0, mHighlight - 1);
		else if (key == KeyCode.DownArrow) mHighlight = Mathf.Min(items.Count - 1, mHighlight + 1);
		else if (key == KeyCode.Escape) isOpen = false;
	}

	void OnSelect(bool selected) { if (!selected) isOpen = false; }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	/// <summary>
	/// Only the label's text; there is no typing, focus or OnSubmit message here, unlike NGUI's
	/// input field.
	/// </summary>
	public string text { get { return label != null ? label.text : ""; } set { if (label != null) label.text = value; } }
}

public class UITooltip : MonoBehaviour
{
	/// <summary>
	/// Shows nothing in this stub; NGUI puts the text in the scene's tooltip.
	/// </summary>
	public static void ShowText(string tooltipText) { }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
	public VoidDelegate onClick, onSubmit;
	public BoolDelegate onHover, onPress, onSelect;
	public KeyCodeDelegate onKey;
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }
	public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>(); }
}

/// <summary>Languages are TextAssets of "KEY = value" lines; Get looks a key up in the current one.</summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;
	public string startingLanguage;
	public TextAsset[] languages;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	public static Localization instance { get { if (mInstance == null) mInstance = (Localization)FindObjectOfType(typeof(Localization)); return mInstance; } }

	void Awake() { if (mInstance == null) { mInstance = this; DontDestroyOnLoad(gameObject); } else Destroy(gameObject); }
	void Start() { if (string.IsNullOrEmpty(mLanguage)) currentLanguage = PlayerPrefs.GetString("Language", startingLanguage); }
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value || languages == null) return;
			TextAsset asset = languages.FirstOrDefault(l => l != null && l.name == value);
			if (asset == null) return;
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			mDictionary = new Dictionary<string, string>();
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
			foreach (GameObject root in EngineLoop.Roots()) root.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public string Get(string key) { string v; return mDictionary.TryGetValue(key, out v) ? v : key; }
}

public class UILocalize : MonoBehaviour
{
	public string key;
	void OnLocalize(Localization loc) { UILabel l = GetComponent<UILabel>(); if (l != null) l.text = loc.Get(key); }
	void Start() { if (Localization.instance != null) OnLocalize(Localization.instance); }
}

public static class NGUITools
{
	/// <summary>Off: the object and all below it. On: the object, and its children only when none of them is on yet.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (!state) { go.SetActiveRecursively(false); return; }
		go.SetActive(true);
		if (go.transform.children.Exists(t => t.gameObject.activeSelf)) return;
		foreach (Transform t in go.transform.children.ToArray()) SetActive(t.gameObject, true);
	}
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
	/// <summary>
	/// Plays nothing and returns null, while NGUI plays the clip through an AudioSource and returns
	/// that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }
	public static void Destroy(Object obj) { if (obj is GameObject) ((GameObject)obj).transform.parent = null; Object.Destroy(obj); }
	public static GameObject AddChild(GameObject parent) { GameObject go = new GameObject(); go.transform.parent = parent.transform; go.layer = parent.layer; return go; }
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = prefab.transform.localPosition;
		go.transform.localRotation = prefab.transform.localRotation;
		go.transform.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		// The collider keeps its default size here; NGUI sizes it to the bounds of the widgets on
		// the object.
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		return box;
	}
	/// <summary>
	/// Camera.main for every layer, while NGUI returns the camera whose culling mask contains the
	/// layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
}

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay, duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public AnimationCurve animationCurve;

	float mFactor, mAmountPerDelta = 1f, mStartTime = -1f;
	bool mStarted;

	public float amountPerDelta { get { return duration > 0 ? Mathf.Abs(mAmountPerDelta) / mAmountPerDelta / duration : 1000f * Mathf.Sign(mAmountPerDelta); } }

	float Now { get { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; } }

	void Start() { Update(); }

	void Update()
	{
		float delta = ignoreTimeScale ? EngineLoop.step : Time.deltaTime;
		if (!mStarted) { mStarted = true; mStartTime = Now + delay; }
		if (Now < mStartTime) return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float f, bool isFinished)
	{
		float v = Mathf.Clamp01(f);
		if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
		else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
		else if (method == Method.EaseInOut) v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
		// BounceIn and BounceOut fall through as linear here, while NGUI shapes them with a
		// bounce.
		OnUpdate(animationCurve != null && animationCurve.keys.Length > 0 ? animationCurve.Evaluate(v) : v, isFinished);
	}

	protected virtual void OnUpdate(float factor, bool isFinished) { }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(mAmountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}
	public void Reset() { mStarted = false; mFactor = mAmountPerDelta < 0f ? 1f : 0f; Sample(mFactor, false); }

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); if (w != null) return w.color; Renderer r = renderer; return r != null ? r.material.color : Color.white; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; else if (renderer != null) renderer.material.color = value; }
	}
	protected override void OnUpdate(float f, bool finished) { color = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor c = Begin<TweenColor>(go, duration);
		c.from = c.color;
		c.to = color;
		if (duration <= 0f) { c.Sample(1f, true); c.enabled = false; }
		return c;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; else foreach (UIWidget c in GetComponentsInChildren<UIWidget>()) c.alpha = value; }
	}
	protected override void OnUpdate(float f, bool finished) { alpha = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha c = Begin<TweenAlpha>(go, duration);
		c.from = c.alpha;
		c.to = alpha;
		// Unlike TweenColor here and NGUI's Begin, a zero duration is not applied at once: the
		// target is reached only when the tween next updates; TweenScale and TweenPosition do the
		// same.
		return c;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool finished) { scale = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale c = Begin<TweenScale>(go, duration);
		c.from = c.scale;
		c.to = scale;
		return c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool finished) { position = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition c = Begin<TweenPosition>(go, duration);
		c.from = c.position;
		c.to = pos;
		return c;
	}
}

/// <summary>Plays an animation clip and, when it ends, disables the object as the condition says.</summary>
public class ActiveAnimation : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;
	Animation mAnim;
	string mClip = "";
	AnimationOrTween.Direction mLastDirection;
	AnimationOrTween.DisableCondition mDisableDirection;

	public bool isPlaying { get { return mAnim != null && mAnim.IsPlaying(mClip); } }

	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection,
		AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (!NGUITools.GetActive(anim.gameObject))
		{
			if (enableBeforePlay != AnimationOrTween.EnableCondition.EnableThenPlay) return null;
			NGUITools.SetActive(anim.gameObject, true);
		}
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>() ?? anim.gameObject.AddComponent<ActiveAnimation>();
		aa.mAnim = anim;
		aa.mDisableDirection = disableCondition;
		aa.eventReceiver = null;
		aa.callWhenFinished = null;
		aa.Play(clipName, playDirection);
		return aa;
	}
	public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
	{
		return Play(anim, clipName, playDirection, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}
	public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection) { return Play(anim, null, playDirection); }

	void Play(string clipName, AnimationOrTween.Direction playDirection)
	{
		mClip = string.IsNullOrEmpty(clipName) ? (mAnim.clip != null ? mAnim.clip.name : "") : clipName;
		AnimationState state = mAnim[mClip];
		if (playDirection == AnimationOrTween.Direction.Toggle) playDirection = state.speed > 0 ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
		bool wasPlaying = mAnim.IsPlaying(mClip);
		state.speed = Mathf.Abs(state.speed) * (int)playDirection;
		mAnim.Play(mClip);
		if (!wasPlaying) state.time = playDirection == AnimationOrTween.Direction.Reverse ? state.length : 0f;
		mLastDirection = playDirection;
		enabled = true;
	}

	public void Reset() { if (mAnim != null) mAnim[mClip].time = mLastDirection == AnimationOrTween.Direction.Reverse ? mAnim[mClip].length : 0f; }

	/// <summary>
	/// The clip runs on scaled time here; NGUI's version advances it by real time so it still plays
	/// while Time.timeScale is zero.
	/// </summary>
	void Update()
	{
		if (mAnim == null || mAnim.IsPlaying(mClip)) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (mDisableDirection != AnimationOrTween.DisableCondition.DoNotDisable && (int)mLastDirection == (int)mDisableDirection)
			NGUITools.SetActive(gameObject, false);
	}
}
