using UnityEngine;

public class BlurController : MonoBehaviour 
{
	public MotionBlur motionBlur;
	public float defaultBlur = 0.36f;
	public float blurAmount = 0.0f;
	
	private float _lastBlurAmount; // used to determine if this has changed, or if it was directly changed via debug
	void Start () 
	{
		blurAmount = defaultBlur;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pushes the value only when it changes and the blur effect is enabled. Changes made while
		// disabled are applied once it is re-enabled.
		if(motionBlur.enabled==true && blurAmount!=_lastBlurAmount)
		{
			motionBlur.blurAmount = blurAmount;
			_lastBlurAmount = blurAmount;
		}
	}
}
