/*
 * Shows or hides a mesh and tweens its local scale, position, material color and rotation. Set
 * calls apply a value at once, while Animate calls record a start value, target, duration and
 * start time. LateUpdate then moves each active channel forward from elapsed time until it reaches
 * its target and clears its flag. Rotation instead spins at a speed that may decay, for as long as
 * a coroutine keeps its flag set. Awake must run first, since it caches the transform, material,
 * renderer and pixel scale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlaneAnimator : MonoBehaviour{
	Transform myTransform;
	Material myMaterial;
	
	/// <summary>
	/// Called with start, end and a fraction in [0,1); only scale and position use it, while color
	/// always uses Color.Lerp.
	/// </summary>
	public System.Func<float, float, float, float> easeFunction  = Mathf.Lerp;
	
	bool animatingColor;
	bool animatingScale;
	bool animatingRotation;
	bool animatingPosition;
	
	float scaleStartTime;
	float colorStartTime;
	float rotationStartTime;
	float positionStartTime;
	
	Color fromColor;
	Color toColor;
	Vector3 fromScale , toScale , fromPosition , toPosition;
	Vector3 rotationAxis;
	float rotationDegreesPerSecond;
	
	float scaleDuration , colorDuration , rotationDuration , positionDuration;
	
	/// <summary>
	/// Zero keeps the spin speed constant; larger values make it decay faster.
	/// </summary>
	float rotationEaseFactor = 0;
	
	/// <summary>
	/// Multiplies the x and z of incoming scales, or the x and y of incoming positions; position z
	/// passes through unchanged.
	/// </summary>
	Vector2 pixelScale;
	
	MeshRenderer myRenderer;
	
	public virtual void  Awake (){
		myTransform = transform;
		// Reading the renderer's material gives this object its own material copy, so color
		// changes affect only this plane.
		myMaterial = renderer.material;
		myRenderer = (MeshRenderer)renderer;
		pixelScale = S.GetPixelScale();
	}
	
	public virtual void  Show (){
		myRenderer.enabled = true;
	}
	
	public virtual void  Hide (){
		myRenderer.enabled = false;
	}
	
	public virtual void  SetScale ( Vector3 toScale  ){
		// Y is forced to 1 and the input's z is scaled by the vertical factor, so the argument's y
		// is ignored.
		fromScale = new Vector3( toScale.x * pixelScale.x , 1 , toScale.z * pixelScale.y );
		myTransform.localScale = fromScale;
	}
	public virtual void  SetPosition ( Vector3 toPosition  ){
		fromPosition = new Vector3(toPosition.x * pixelScale.x, toPosition.y * pixelScale.y, toPosition.z);
		myTransform.localPosition = fromPosition;
	}
	public virtual void  SetColor(Color toColor){
		fromColor=toColor;
		myMaterial.color=toColor;
	}
	public virtual void  SetRotation (Vector3 toEuler){
		myTransform.localEulerAngles = toEuler;
	}
	
	public virtual void  AnimateScale ( Vector3 newScale ,   float duration  ){
		animatingScale = true;
		// Starting from the current localScale lets a new call take over mid-animation without a
		// jump.
		toScale = new Vector3(newScale.x * pixelScale.x, 1, newScale.z * pixelScale.y);
		fromScale = myTransform.localScale;
		scaleDuration = duration;
		scaleStartTime = Time.time;
	}
	public virtual void  AnimatePosition ( Vector3 newPosition ,   float duration  ){
		animatingPosition = true;
		// E.g. newPosition (2,3,5) with pixel scale (0.5,0.25) gives a target of (1,0.75,5).
		toPosition = new Vector3(newPosition.x * pixelScale.x, newPosition.y * pixelScale.y, newPosition.z);
		fromPosition = myTransform.localPosition;
		positionDuration = duration;
		positionStartTime = Time.time;
	}
	public virtual void  AnimateColor ( Color newColor ,   float duration  ){
		animatingColor = true;
		toColor = newColor;
		fromColor = myMaterial.color;
		colorDuration = duration;
		colorStartTime = Time.time;
	}
	
	/// <summary>
	/// Works only when started as a coroutine; speed is in degrees per second, and the spin stops
	/// after duration seconds of scaled time.
	/// </summary>
	public virtual IEnumerator  AnimateRotation ( float speed ,   Vector3 around ,   float duration  ){
		rotationEaseFactor = 0;
		animatingRotation = true;
		rotationDegreesPerSecond = speed;
		rotationAxis = around;
		yield return new WaitForSeconds(duration);
		animatingRotation = false;
	}
	
	public virtual IEnumerator  AnimateRotationEased ( float speed ,   Vector3 around ,   float duration ,   float easeFactor  ){
		rotationEaseFactor = easeFactor;
		animatingRotation = true;
		rotationDegreesPerSecond = speed;
		rotationAxis = around;
		yield return new WaitForSeconds(duration);
		animatingRotation = false;
	}
	
	public virtual void  LateUpdate (){
		float fraction;
		if( animatingScale ){
			// E.g. a duration of 2 with 0.5 seconds elapsed gives 0.25. A zero duration yields
			// infinity or NaN, and neither is below 1, so the value snaps to its target.
			fraction = (Time.time - scaleStartTime)/scaleDuration;
			if(fraction < 1){
				Vector3 newScale = new Vector3();
				newScale.x = easeFunction(fromScale.x, toScale.x, fraction);
				newScale.y = easeFunction(fromScale.y, toScale.y, fraction );
				newScale.z = easeFunction(fromScale.z, toScale.z, fraction );
				myTransform.localScale = new Vector3(newScale.x , 1 , newScale.z);
			}else{
				myTransform.localScale = new Vector3(toScale.x , 1 , toScale.z);
				animatingScale = false;
			}
		}
		
		if( animatingPosition ){
			fraction = (Time.time - positionStartTime)/positionDuration;
			if(fraction < 1){
				Vector3 newPosition = new Vector3();
				newPosition.x = easeFunction(fromPosition.x, toPosition.x, fraction);
				newPosition.y = easeFunction(fromPosition.y, toPosition.y, fraction );
				newPosition.z = easeFunction(fromPosition.z, toPosition.z, fraction );
				myTransform.localPosition = newPosition;
			}else{
				myTransform.localPosition = toPosition;
				animatingPosition = false;
			}
		}
		
		if( animatingColor ){
			fraction = (Time.time - colorStartTime)/colorDuration;
			if(fraction < 1){
				Color newColor = Color.Lerp(fromColor, toColor, fraction );
				myMaterial.color=newColor;
			}else{
				myMaterial.color = toColor;
				animatingColor = false;
			}
		}
		
		// Turns by the current speed, then the speed decays; with factor 0 it stays constant. E.g.
		// factor 2 at 60 fps multiplies speed by about 0.967 each frame.
		if( animatingRotation ){
			myTransform.Rotate(rotationAxis, rotationDegreesPerSecond * Time.deltaTime);
			// The clamp keeps the multiplier from going negative when a long frame times a large
			// factor exceeds 1, which would reverse the spin.
			rotationDegreesPerSecond = Mathf.Clamp(1 - Time.deltaTime * rotationEaseFactor, 0, 1) * rotationDegreesPerSecond;
		}
	}
}
