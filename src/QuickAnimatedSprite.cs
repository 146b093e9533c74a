/*
 * Pops up a sprite that floats from the object's starting position toward that position plus
 * offset and animationVector, fades out, then hides and resets. Start adds the sprite to the
 * manager and records the start and end points. Display begins a run, and Update drives it by
 * elapsed time until it completes.
 */
using System;
using UnityEngine;

[Serializable]
	public class QuickAnimatedSprite : MonoBehaviour
	{
		public LinkedSpriteManager _sm = null;

		public Sprite sprite = null;

		public int pxWide = 108;

		public int pxHigh = 36;

		public float metersHigh = 0.3f;

		public float metersWide = 0.3f;

		public int row;

		public int col;

		public Vector3 animationVector = new Vector3(0, 0.3f, 0);

		public float duration = 0.8f;

		public Vector3 offset = new Vector3(0, 0.5f, 0);

		public bool showOnStart = false;

		public float beginAlpha = 0.9f;

		public Color currentColor;

		private Transform myTransform;

		private Vector3 spritePos;

		private Vector3 initialPosition;

		private Vector3 destinationPosition;

		public bool animating = false;

		public float beginDisplayTime = 0;

		public int drawLayer = 10;

		public float newAlpha;

		public virtual void Start()
		{
			// pxWide / pxHigh is integer division: 108/36 gives 3, so the width is 0.9, while
			// 100/36 would give 2. With row 0 and col 1 the sheet coordinates are (108, 36).
			sprite = _sm.AddSprite(gameObject, pxWide / pxHigh * metersWide, metersHigh, pxWide * col, pxHigh * (row + 1), pxWide, pxHigh, true);
			sprite.SetDrawLayer(drawLayer);
			myTransform = transform;
			spritePos = myTransform.position;
			initialPosition = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
			currentColor = new Color(1, 1, 1, beginAlpha);
			sprite.SetColor(currentColor);
			initialPosition = S.Vector3Clone(spritePos);
			destinationPosition = initialPosition + offset + animationVector;
			if (!showOnStart)
			{
				_sm.HideSprite(sprite);
			}
		}

		public virtual void Update() 
		{
			if (animating)
			{
				// Progress runs from 0 to 1 over the duration. With duration 0.8, at 0.4 seconds
				// after Display it is 0.5, so the sprite is halfway and alpha is 0.45. Lerp clamps
				// the position past 1.
				float newPos = (Time.time - beginDisplayTime) / duration;
				myTransform.position = Vector3.Lerp(initialPosition, destinationPosition, newPos);
				newAlpha = Mathf.Lerp(beginAlpha, 0, newPos);
				currentColor.a = newAlpha;
				sprite.SetColor(currentColor);
				// On completion the object goes back to its start and to full opacity, ready for
				// the next Display.
				if (newPos >= 1)
				{
					_sm.HideSprite(sprite);
					animating = false;
					myTransform.position = initialPosition;
					sprite.SetColor(new Color(1, 1, 1, 1));
				}
			}
		}

		public virtual void Display() 
		{
			// Calls made during a run are ignored, so a run is never restarted midway.
			if (!animating)
			{
				currentColor.a = beginAlpha;
				animating = true;
				// Shows the sprite; Update then floats and fades it, and hides it at the end.
				beginDisplayTime = Time.time;
				spritePos = initialPosition + offset;
				_sm.ShowSprite(sprite);
			}
		}

		public virtual void Main() 
		{
		}
	}
