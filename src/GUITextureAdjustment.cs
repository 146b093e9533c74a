/*
 * Multiplies a GUITexture's pixel inset by a pixel scale read once at start, with position and
 * size scaled separately. After each scaling it records the result, and LateUpdate rescales only
 * when the inset no longer matches that record.
 */
using UnityEngine;

[System.Serializable]
public class GUITextureAdjustment : MonoBehaviour
{
	
	private GUITexture myGT;
	private GameObject myGO;
	
	
	//These are used to monitor scaling with resolution changes
	private Vector2 lastSize;
	private Vector2 lastPixelInset;
	
	
	//Note: Use pixelScale
	private Vector2 pixelScale;
	
	public virtual void Start ()
	{
		myGO = gameObject;
		myGT = (GUITexture)GetComponent(typeof(GUITexture));
		pixelScale = S.GetPixelScale();
		CorrectSize();
		CorrectPixelInset();
	}
	
	
	public virtual void CorrectSize ()
	{
		if (myGO.active && myGT.enabled)
		{
			Rect inset = myGT.pixelInset;
			inset.width *= pixelScale.x;
			inset.height *= pixelScale.y;
			myGT.pixelInset = inset;
			lastSize = new Vector2(myGT.pixelInset.width, myGT.pixelInset.height);
		}
	}
	
	
	public virtual void CorrectPixelInset ()
	{
		if (myGO.active && myGT.enabled)
		{
			Rect inset = myGT.pixelInset;
			inset.x *= pixelScale.x;
			inset.y *= pixelScale.y;
			myGT.pixelInset = inset;
			lastPixelInset = new Vector2(myGT.pixelInset.x, myGT.pixelInset.y);
		}
	}
	
	
	public virtual void LateUpdate ()
	{
		if (myGO.active && myGT.enabled)
		{
			// A mismatch means other code set the inset: an x of 10 with a scale of 2 becomes 20
			// and is recorded, so later frames leave it alone.
			if (lastPixelInset.x != myGT.pixelInset.x || lastPixelInset.y != myGT.pixelInset.y)
			{
				CorrectPixelInset();
			}
			
			if (lastSize.x != myGT.pixelInset.width || lastSize.y != myGT.pixelInset.height)
			{
				CorrectSize();
			}
			
		}
	}
}
