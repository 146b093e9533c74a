/*
 * Plays one crowd member's two-animation sprite from a shared LinkedSpriteManager, using frame
 * data read from a CrowdSpriteDef. CreateSprite must run first. It finds both objects by name,
 * turns frame pixels into UVs, adds the sprite, then randomises framerate, phase and start frame
 * before it clears paused. FrameUpdate is not a Unity message, so other code must call it each
 * frame to advance frames. Pause, Unpause and SwitchAnim change the speed, the paused flag and the
 * current animation that FrameUpdate reads.
 */
using System;
using UnityEngine;

[Serializable]
	public class CrowdSprite : MonoBehaviour
	{
		private LinkedSpriteManager _sm = null;

		private string _smName = "CrowdSpriteMgr";

		public string crowdDef = "LargeCrowdDef";

		private Vector2[] primaryFramePixels;

		private Vector2[] secondaryFramePixels;

		private float[] primaryFrameLengths;

		private float[] secondaryFrameLengths;

		private Vector2 pixelDimensions;

		private float worldScale = 1f;

		private float timeSinceLastFrame;

		private float framerate;

		private float secondsPerFrame;

		private int curFrame;

		[NonSerialized]
		public static int ANIM_PRIMARY = 0;

		/// <summary>
		/// 0 selects the primary frames and 1 the secondary frames, the same numbers
		/// CrowdSpriteDef.GetPixelCoords switches on.
		/// </summary>
		private int anim = ANIM_PRIMARY;

		private Sprite s;

		private float speedModifier = 1f;

		private CrowdSpriteDef crowdSpriteDef;

		private Vector2[] primaryFrameUVs;

		private Vector2[] secondaryFrameUVs;

		private int primaryFrameCount;

		private int secondaryFrameCount;

		public bool pingpongAnimation = true;

		private int pingpongDirection = 1;

		[NonSerialized]
		public static int ANIM_SECONDARY = 1;

		/// <summary>
		/// Upper bound of the random amount added to the framerate in CreateSprite, so a framerate
		/// of 6 becomes a value from 6 to 6.4.
		/// </summary>
		private float jitterRange = 0.4f;

		/// <summary>
		/// Starts true, so FrameUpdate does nothing until CreateSprite has finished.
		/// </summary>
		public bool paused = true;

		/// <summary>
		/// Multiplier on secondsPerFrame for the current frame, copied from the def's per-frame
		/// length array.
		/// </summary>
		private float frameLength;

		public virtual void Start()
		{
		}

		public virtual void CreateSprite() 
		{
			// Both lookups go by GameObject name. If either object is absent, Find returns null
			// and the GetComponent call throws.
			_sm = (LinkedSpriteManager)GameObject.Find(_smName).GetComponent(typeof(LinkedSpriteManager));
			crowdSpriteDef = (CrowdSpriteDef)GameObject.Find(crowdDef).GetComponent(typeof(CrowdSpriteDef));
			primaryFramePixels = crowdSpriteDef.GetPixelCoords(ANIM_PRIMARY);
			secondaryFramePixels = crowdSpriteDef.GetPixelCoords(ANIM_SECONDARY);
			primaryFrameLengths = crowdSpriteDef.primaryFrameLengths;
			secondaryFrameLengths = crowdSpriteDef.secondaryFrameLengths;
			pixelDimensions = crowdSpriteDef.GetPixelDimensions();
			worldScale = crowdSpriteDef.GetWorldScale();
			framerate = crowdSpriteDef.GetFramerate();
			primaryFrameCount = primaryFramePixels.Length;
			secondaryFrameCount = secondaryFramePixels.Length;
			primaryFrameUVs = new Vector2[primaryFrameCount];
			int i = 0;
			while (i < primaryFrameCount)
			{
				// The y passed is the frame's pixel y plus the frame height, so a frame at (0, 64)
				// with height 32 passes (0, 96). The result is later assigned to lowerLeftUV.
				primaryFrameUVs[i] = _sm.PixelCoordToUVCoord((int)(primaryFramePixels[i].x), (int)(primaryFramePixels[i].y + pixelDimensions.y));
				i++;
			}
			secondaryFrameUVs = new Vector2[secondaryFrameCount];
			i = 0;
			while (i < secondaryFrameCount)
			{
				secondaryFrameUVs[i] = _sm.PixelCoordToUVCoord((int)(secondaryFramePixels[i].x), (int)(secondaryFramePixels[i].y + pixelDimensions.y));
				i++;
			}
			// World size is the scaled pixel size divided by the world scale. With worldScale 50
			// and sheetScale 0.5 the divisor is 25, so a 64-pixel frame scaled to 32 becomes 1.28
			// units. An empty primary array throws here on index 0.
			s = _sm.AddSprite(gameObject, pixelDimensions.x / worldScale, pixelDimensions.y / worldScale, primaryFrameUVs[0], _sm.PixelSpaceToUVSpace(pixelDimensions), false);
			_sm.ShowSprite(s);
			framerate += UnityEngine.Random.value * jitterRange;
			secondsPerFrame = 1 / framerate;
			// A random phase within the first frame, so the first switch comes sooner for some
			// sprites than for others.
			timeSinceLastFrame = UnityEngine.Random.value * secondsPerFrame;
			if (anim == ANIM_PRIMARY)
			{
				// The integer Random.Range excludes its upper bound, so the index falls in 0 to
				// count minus 1.
				curFrame = Mathf.FloorToInt(UnityEngine.Random.Range(0, primaryFrameCount));
				frameLength = primaryFrameLengths[curFrame];
			}
			else
			{
				curFrame = Mathf.FloorToInt(UnityEngine.Random.Range(0, secondaryFrameCount));
				frameLength = secondaryFrameLengths[curFrame];
			}
			paused = false;
		}

		public virtual void FrameUpdate() 
		{
			if (!paused)
			{
				timeSinceLastFrame += Time.deltaTime * speedModifier;
				if (anim == ANIM_PRIMARY && primaryFrameUVs != null)
				{
					// Switches once scaled time passes the frame's length. At framerate 6.2 and
					// frameLength 2 that is about 0.32 seconds.
					if (timeSinceLastFrame > secondsPerFrame * frameLength)
					{
						if (!pingpongAnimation)
						{
							curFrame = (curFrame + 1) % primaryFrameCount;
						}
						else
						{
							// Ping-pong reverses at each end, so four frames play 0,1,2,3,2,1,0; a
							// single frame stays at index 0.
							if (curFrame == 0)
							{
								pingpongDirection = 1;
							}
							else if (curFrame == primaryFrameCount - 1)
							{
								pingpongDirection = -1;
							}
							curFrame = (curFrame + pingpongDirection) % primaryFrameCount;
						}
						if (s != null)
						{
							s.lowerLeftUV = primaryFrameUVs[curFrame];
						}
						frameLength = primaryFrameLengths[curFrame];
						// Resetting to zero drops any time past the threshold instead of carrying
						// it into the next frame.
						timeSinceLastFrame = 0;
					}
				}
				else if (anim == ANIM_SECONDARY && secondaryFrameUVs != null)
				{
					// Follows the primary branch step for step, using the secondary arrays and
					// count.
					if (timeSinceLastFrame > secondsPerFrame * frameLength)
					{
						if (!pingpongAnimation)
						{
							curFrame = (curFrame + 1) % secondaryFrameCount;
						}
						else
						{
							if (curFrame == 0)
							{
								pingpongDirection = 1;
							}
							else if (curFrame == secondaryFrameCount - 1)
							{
								pingpongDirection = -1;
							}
							curFrame = (curFrame + pingpongDirection) % secondaryFrameCount;
						}
						if (s != null)
						{
							s.lowerLeftUV = secondaryFrameUVs[curFrame];
						}
						frameLength = secondaryFrameLengths[curFrame];
						timeSinceLastFrame = 0;
					}
				}
			}
		}

		/// <summary>
		/// Needs CreateSprite to have run, because the sprite and UV arrays are used without
		/// checks. Any value other than ANIM_PRIMARY shows secondary frame 0 here. FrameUpdate only
		/// advances for 0 or 1.
		/// </summary>
		public virtual void SwitchAnim(int to) 
		{
			anim = to;
			curFrame = 0;
			if (anim == ANIM_PRIMARY)
			{
				s.lowerLeftUV = primaryFrameUVs[curFrame];
				frameLength = primaryFrameLengths[curFrame];
			}
			else
			{
				s.lowerLeftUV = secondaryFrameUVs[curFrame];
				frameLength = secondaryFrameLengths[curFrame];
			}
			timeSinceLastFrame = 0;
		}

		/// <summary>
		/// An editor marker whose colour and box shape depend on the def name. Other names draw
		/// nothing.
		/// </summary>
		public virtual void OnDrawGizmos()
		{
			if (crowdDef == "LargeCrowdDef")
			{
				Gizmos.color = Color.yellow;
				Gizmos.DrawWireCube(transform.position, new Vector3(1f, 1f, 0.2f));
			}
			else if (crowdDef == "ETDef")
			{
				Gizmos.color = Color.blue;
				Gizmos.DrawWireCube(transform.position, new Vector3(0.3f, 1f, 0.3f));
			}
			else if (crowdDef == "FatFoxDef")
			{
				Gizmos.color = Color.magenta;
				Gizmos.DrawWireCube(transform.position, new Vector3(0.3f, 1f, 0.3f));
			}
			else if (crowdDef == "GoblinDef")
			{
				Gizmos.color = Color.green;
				Gizmos.DrawWireCube(transform.position, new Vector3(0.3f, 1f, 0.3f));
			}
		}

		/// <summary>
		/// Scales only the speed at which playback time builds up; it leaves paused alone. Pause(0)
		/// freezes frames and Pause(0.5) plays at half speed.
		/// </summary>
		public virtual void Pause(float to) 
		{
			speedModifier = to;
		}

		/// <summary>
		/// Also clears paused, which otherwise only CreateSprite does.
		/// </summary>
		public virtual void Unpause() 
		{
			speedModifier = 1f;
			paused = false;
		}

		public virtual void Main() 
		{
		}
	}
