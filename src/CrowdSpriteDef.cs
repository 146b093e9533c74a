/*
 * Holds the frame layout of a crowd sprite sheet for CrowdSprite. Awake scales the stored frame
 * pixel coordinates in place by sheetScale. GetPixelDimensions and GetWorldScale apply the same
 * factor, so callers get the sheet at its scaled size.
 */
using System;
using UnityEngine;

[Serializable]
	public class CrowdSpriteDef : MonoBehaviour
	{
		public float worldScale = 50;

		public Vector2[] primaryFramePixels;

		public Vector2[] secondaryFramePixels;

		public float[] primaryFrameLengths;

		public float[] secondaryFrameLengths;

		public Vector2 pixelDimensions;

		public float framerate = 6;

		public Vector2 sheetScale = new Vector2(0.5f, 0.5f);

		public virtual void Awake() 
		{
			int i = 0;
			while (i < primaryFramePixels.Length)
			{
				primaryFramePixels[i] = Vector2.Scale(primaryFramePixels[i], sheetScale);
				i++;
			}
			i = 0;
			while (i < secondaryFramePixels.Length)
			{
				secondaryFramePixels[i] = Vector2.Scale(secondaryFramePixels[i], sheetScale);
				i++;
			}
		}

		public virtual Vector2 GetPixelDimensions() 
		{
			return Vector2.Scale(pixelDimensions, sheetScale);
		}

		public virtual Vector2[] GetPixelCoords(int anim) 
		{
			switch (anim)
			{
				case 0:
				{
					return primaryFramePixels;
				}
				case 1:
				{
					return secondaryFramePixels;
				}
			}
			// An anim value other than 0 or 1 falls back to the primary frames.
			return primaryFramePixels;
		}

		public virtual float GetWorldScale() 
		{
			// Only the x scale is used. A worldScale of 50 with sheetScale.x 0.5 gives 25.
			return worldScale * sheetScale.x;
		}

		public virtual float GetFramerate() 
		{
			return framerate;
		}

		public virtual void Main() 
		{
		}
	}
