/*
 * Moves a GUIText's pixel offset and fades its material color toward targets over time.
 * AnimatePosition, AnimateColor and AnimateAlpha record the start value, target, ease function and
 * start time, and Update advances each tween every frame until its ratio reaches one, then snaps
 * to the target. Ease functions are Boo ICallables called with from, to and ratio, and
 * BouncePosition is a coroutine that chains position tweens. Most setters and getters run
 * CacheReferences first if their cached field is unset, so they work before Awake.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
[RequireComponent (typeof(GUIText))]
public class EnhancedText : MonoBehaviour {
	private Material myMaterial;
	private GUIText myText;
	private Vector2 initialPosition = new Vector2(0, 0);
	public Color initialColor = Color.white;

	private ICallable positionEaseFunction = new FloatEase(Mathf.Lerp);
	private ICallable colorEaseFunction = new ColorEase(Color.Lerp);
	
	//Animating position
	private bool animatingPosition;
	private float positionStart;
	private float positionDuration;
	private Vector2 fromPosition;
	private Vector2 toPosition;
	
	private bool bouncing = false;
	
	private GameObject myGO;
	
	//Animating color/alpha
	private bool animatingColor;
	private float colorStart;
	private float colorDuration;
	private Color fromColor;
	private Color toColor;
	
	/// <summary>
	/// Adapts a typed three-argument function to ICallable. The casts unbox, so args must be boxed
	/// floats in from, to, ratio order.
	/// </summary>
	private sealed class FloatEase : ICallable {
		private readonly System.Func<float, float, float, float> ease;
		
		public FloatEase(System.Func<float, float, float, float> ease){ this.ease = ease; }
		
		public object Call(object[] args){ return ease((float)args[0], (float)args[1], (float)args[2]); }
	}
	
	private sealed class ColorEase : ICallable {
		private readonly System.Func<Color, Color, float, Color> ease;
		
		public ColorEase(System.Func<Color, Color, float, Color> ease){ this.ease = ease; }
		
		public object Call(object[] args){ return ease((Color)args[0], (Color)args[1], (float)args[2]); }
	}
	
	public void Awake(){ CacheReferences(); }
	
	public Vector2 GetPosition(){ return myText.pixelOffset; }
	
	/// <summary>
	/// Each call writes initialColor to the material, so any color set earlier is lost if this runs
	/// again.
	/// </summary>
	public void CacheReferences(){
		myText = guiText;
		myMaterial = guiText.material;
		
		initialPosition = myText.pixelOffset;
		myMaterial.color = initialColor;
		
		myGO = gameObject;
	}
	
	public void SetActiveRecursively(bool to){
		if(!myGO) CacheReferences();
		
		myGO.SetActiveRecursively(to);
	}
	
	public Rect GetScreenRect(){ if(!myText) CacheReferences(); return myText.GetScreenRect(); }
	
	public void SetText(string to){ if(!myText) CacheReferences(); myText.text = to; }
	
	public void Show(){ if(!myText) CacheReferences(); myGO.SetActiveRecursively(true); myText.enabled = true; }
	
	public void Hide(){ if(!myText) CacheReferences(); myGO.SetActiveRecursively(false); myText.enabled = false; bouncing = false; }
	
	/// <summary>
	/// Starts from the current offset, not initialPosition, and replaces any running position
	/// tween. It reads myText directly, so Awake must have run first.
	/// </summary>
	public void AnimatePosition(Vector2 to, ICallable easeFunction, float duration){
		fromPosition = myText.pixelOffset;
		toPosition = to;
		positionEaseFunction = easeFunction;		
		animatingPosition = true;
		positionStart = Time.time;
		positionDuration = duration;
	}
	
	public void SetPosition(Vector2 to){ if(!myText) CacheReferences(); myText.pixelOffset = to; }
	
	public void SetColor(Color to){ if(!myMaterial) CacheReferences(); myMaterial.color = to; }
	
	public void SetAlpha(float to){ if(!myMaterial) CacheReferences(); Color color = myMaterial.color; color.a = to; myMaterial.color = color; }
	
	public Color GetColor(){ if(!myMaterial) CacheReferences(); return myMaterial.color; }
	
	public float GetAlpha(){ if(!myMaterial) CacheReferences(); return myMaterial.color.a; }
	
	/// <summary>
	/// Does nothing if a bounce is already running. Example: cycleDuration 0.4 and 3 cycles gives
	/// six 0.2-second legs, out with EaseOut and back with EaseIn, for 1.2 seconds in total. Hide
	/// clears bouncing, so a later call can start again.
	/// </summary>
	public IEnumerator BouncePosition(Vector2 offset, float cycleDuration, int bounceCycles){
		if(!bouncing){
			bouncing = true;
			
			int cycle = 0;
			Vector2 origin = myText.pixelOffset;				
			
			while (cycle < bounceCycles){
				AnimatePosition(origin + offset, new FloatEase(Mathfx.EaseOut), cycleDuration/2);
				yield return new WaitForSeconds(cycleDuration/2);
				
				AnimatePosition(origin, new FloatEase(Mathfx.EaseIn), cycleDuration/2);
				yield return new WaitForSeconds(cycleDuration/2);
				
				cycle++;
			}
			
			bouncing = false;
		}
	}
	
	public void AnimateColor(Color to, ICallable easeFunction, float duration){
		fromColor = myMaterial.color;
		toColor = to;
		colorEaseFunction = easeFunction;
		animatingColor = true;
		colorStart = Time.time;
		colorDuration = duration;
	}
	
	/// <summary>
	/// Keeps the current RGB and tweens only alpha. It shares the color tween state with
	/// AnimateColor, so a call to either replaces the other's tween.
	/// </summary>
	public void AnimateAlpha(float to, ICallable easeFunction, float duration){
		fromColor = myMaterial.color;
		toColor = new Color(myMaterial.color.r, myMaterial.color.g, myMaterial.color.b, to);
		colorEaseFunction = easeFunction;
		animatingColor = true;
		colorStart = Time.time;
		colorDuration = duration;
	}
	
	public void Update(){
		float ratio = 0;
		
		if (animatingPosition){
			// Example: a duration of 0.5 with 0.25 seconds elapsed gives ratio 0.5. A zero
			// duration gives infinity or NaN, and both fail ratio < 1, so the tween snaps to the
			// target on the first frame.
			ratio = (Time.time - positionStart) / positionDuration;
			if (ratio < 1){
				Vector2 offset = guiText.pixelOffset;
				// x and y are eased separately with the same ratio, and the offset is read again
				// between the two writes.
				offset.x = System.Convert.ToSingle(positionEaseFunction.Call(new object[]{fromPosition.x, toPosition.x, ratio}));
				guiText.pixelOffset = offset;
				offset = guiText.pixelOffset;
				offset.y = System.Convert.ToSingle(positionEaseFunction.Call(new object[]{fromPosition.y, toPosition.y, ratio}));
				guiText.pixelOffset = offset;
			}else{
				guiText.pixelOffset = toPosition;
				animatingPosition = false;
			}
		}
		
		if (animatingColor){
			ratio = (Time.time - colorStart) / colorDuration;
			if (ratio < 1){
				myMaterial.color = (Color)colorEaseFunction.Call(new object[]{fromColor, toColor, ratio});
			}else{
				myMaterial.color = toColor;
				animatingColor = false;
			}
		}
	}
}
