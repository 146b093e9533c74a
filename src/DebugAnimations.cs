/*
 * Draws an on-screen debug box for each watched GameObject. For each one it shows a label, whether
 * its legacy Animation component is playing, and one line per playing state. Under the box, a
 * slider sets Time.timeScale between 0 and 1.
 */
using System;
using UnityEngine;

[Serializable]
	public class DebugAnimations : MonoBehaviour
	{
		public GameObject[] debugObjects;

		public string[] debugObjectNames;

		public Rect boxRect = new Rect(20, 20, 250, 250);

		public Rect labelRect = new Rect(20, 280, 50, 30);

		public Rect sliderRect = new Rect(70, 280, 120, 15);

		public bool enable = true;

		private AnimationState stateRef;

		private AnimationClip clipRef;

		private string debugText;

		public GUISkin myGUISkin;

		public virtual void OnGUI()
		{
			if (enable)
			{
				GUI.skin = myGUISkin;
				debugText = string.Empty;
				for (int i = 0; i < debugObjects.Length; i++)
				{
					// Names are optional per index; a missing or empty entry falls back to
					// "Object" plus the index.
					if (debugObjectNames.Length > i && !String.IsNullOrEmpty(debugObjectNames[i]))
					{
						debugText = debugText + debugObjectNames[i] + ":\n";
					}
					else
					{
						debugText = debugText + "Object " + i + ":\n";
					}
					// Each watched object needs an Animation component; without one, the animation
					// property is null and this line throws.
					if (debugObjects[i].animation.isPlaying)
					{
						debugText = debugText + " - IS PLAYING \n";
					}
					else
					{
						debugText = debugText + " - NOT PLAYING \n";
					}
					foreach (AnimationState animState in debugObjects[i].animation)
					{			
						if (debugObjects[i].animation.IsPlaying(animState.name))
						{
							debugText = debugText + GetTextDesc(animState) + "\n";
						}
					}
				}
				GUI.Box(boxRect, debugText);
				GUI.Label(labelRect, "Timescale");
				// The slider value is written back on every GUI pass, so moving it to 0 freezes
				// scaled time for the whole game.
				Time.timeScale = GUI.HorizontalSlider(sliderRect, Time.timeScale, 0, 1);
			}
		}

		public virtual string GetTextDesc(AnimationState st) 
		{
			if (enable)
			{
				clipRef = st.clip;
				float length = st.length;
				float time = st.time;
				string name = st.name;
				WrapMode wrapMode = st.wrapMode;
				float speed = st.speed;
				// Produces text such as "Run: Loop 0.50/1.20 1", with time and length given to two
				// decimals.
				return String.Format("{0}: {1} {2:0.00}/{3:0.00} {4}", name, wrapMode, time, length, speed);
			}
			else
			{
				return String.Empty;
			}
		}

		public virtual void Main() 
		{
		}
	}
