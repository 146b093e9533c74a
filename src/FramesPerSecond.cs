/*
 * Shows a frame rate in this object's GUIText, refreshed every updateInterval seconds. The figure
 * is the mean of timeScale divided by deltaTime over the frames since the last refresh.
 */
using System;
using UnityEngine;

[Serializable]
	public class FramesPerSecond : MonoBehaviour
	{
		public float updateInterval = 0.5f;

		private float accum;

		private int frames;

		private float timeleft;

		public virtual void Start()
		{
			if (!guiText)
			{
				print("FramesPerSecond needs a GUIText component!");
				enabled = false;
				return;
			}
			timeleft = updateInterval;
			guiText.material.color = new Color(0.8f, 1, 0.8f, 1);
		}

		public virtual void Update() 
		{
			timeleft -= Time.deltaTime;
			// With timeScale 1 and deltaTime 0.02 this adds 50, so a lower timeScale lowers the
			// figure shown.
			accum += Time.timeScale / Time.deltaTime;
			frames++;
			if (timeleft <= 0)
			{
				guiText.text = string.Empty + (accum / frames).ToString("f2");
				timeleft = updateInterval;
				accum = 0;
				frames = 0;
			}
		}

		public virtual void Main() 
		{
		}
	}
