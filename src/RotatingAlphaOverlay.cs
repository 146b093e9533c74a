/*
 * Adds a sprite to the shared sprite manager and places its centre at worldPosition plus half its
 * dimensions. Each frame the sprite spins about that point around the UI camera's forward axis.
 * Trigger, run as a coroutine, shows the sprite at an alpha scaled by strength. It then fades the
 * alpha toward zero over a time also scaled by strength, and hides the sprite. Show and Hide
 * toggle visibility directly, and rotation continues either way.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
	public class RotatingAlphaOverlay : MonoBehaviour
	{
		public LinkedSpriteManager _sm = null;

		public Sprite sprite = null;

		public Rect sheetRect = new Rect(0, 128, 128, 128);

		public Camera uiCamera;

		public int drawLayer = 20;

		public Vector2 worldPosition = new Vector2(0, 0);

		public Vector2 dimensions = new Vector2(480, 320);

		public float initialAlpha = 0.85f;

		public float maxDuration = 1.0f;

		public Color tempColor;

		public float timestep = 0.03f;

		private bool animating = false;

		public bool showOnStart = false;

		public float rotationSpeed = 10;

		private GameObject myGO;

		private Vector3 spritePos;

		private Transform spriteTransform;

		private Transform uiCameraTransform;

		public virtual void Awake()
		{
			sprite = _sm.AddSprite(gameObject, dimensions.x, dimensions.y, (int)sheetRect.x, (int)sheetRect.y, (int)sheetRect.width, (int)sheetRect.height, false);
			myGO = gameObject;
			sprite.SetDrawLayer(drawLayer);
			spriteTransform = transform;
			uiCameraTransform = uiCamera.transform;
			spritePos = transform.position;
			// With worldPosition (0, 0) and dimensions 480 by 320, the centre lands at (240, 160).
			spritePos.x = worldPosition.x + dimensions.x / 2;
			spritePos.y = worldPosition.y + dimensions.y / 2;
			transform.position = spritePos;
			tempColor = sprite.color;
			tempColor.a = initialAlpha;
			sprite.SetColor(tempColor);
			// The sprite is hidden first and shown again only when showOnStart is set, so by
			// default it starts invisible.
			_sm.HideSprite(sprite);
			if (showOnStart)
			{
				_sm.ShowSprite(sprite);
			}
		}

		public virtual void Hide() 
		{
			_sm.HideSprite(sprite);
		}

		public virtual void Show() 
		{
			_sm.ShowSprite(sprite);
		}

		public virtual void Update() 
		{
			// The centre point converts to a Vector3 with z 0, and the sprite turns rotationSpeed
			// degrees per second about it.
			spriteTransform.RotateAround(new Vector2(spritePos.x, spritePos.y), uiCameraTransform.forward, rotationSpeed * Time.deltaTime);
		}

		public virtual IEnumerator Trigger(float strength) 
		{
			// A Trigger started while another is running ends at once without effect.
			if (!animating)
			{
				animating = true;
				_sm.ShowSprite(sprite);
				tempColor = sprite.color;
				// A strength of 0.5 gives an alpha of 0.425 and a fade of 0.5 seconds when
				// maxDuration is 1.
				tempColor.a = initialAlpha * strength;
				sprite.SetColor(tempColor);
				// Hiding and clearing animating wait until the fade coroutine has finished.
				yield return StartCoroutine(FadeSpriteAlpha(strength * maxDuration));
				_sm.HideSprite(sprite);
				animating = false;
			}
		}

		public virtual IEnumerator FadeSpriteAlpha(float duration) 
		{
			float startTime = Time.time;
			float endTime = startTime + duration;
			float startAlpha = tempColor.a;
			// Steps every timestep seconds rather than every frame. A zero duration skips the
			// loop, so the division below never runs with zero.
			while (Time.time < endTime)
			{
				float timeLeft = endTime - Time.time;
				// The fade starts from the strength-scaled alpha set in Trigger.
				tempColor.a = startAlpha * (timeLeft / duration);
				sprite.SetColor(tempColor);
				yield return new WaitForSeconds(timestep);
			}
		}

		public virtual void Main() 
		{
		}
	}
