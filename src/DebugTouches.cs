/*
 * Writes each active touch's position and phase, one per line, into a GUIText every frame. With no
 * touches, the text is set to null.
 */
using System;
using UnityEngine;

 
[Serializable]
	public class DebugTouches : MonoBehaviour
	{
		public GUIText touchOutputText;

		public virtual void Update() 
		{
			string debugOutput = null;
			foreach (Touch touch in Input.touches)
			{
				debugOutput = debugOutput + touch.position + " " + touch.phase + "\n";
			}
			touchOutputText.text = debugOutput;
		}

		public virtual void Main() 
		{
		}
	}
