using System;
using UnityEngine;

 
[Serializable]
	public class DebugTouches : MonoBehaviour
	{
		public GUIText touchOutputText;

		public virtual void Update() 
		{
			// Starts as null so the text is cleared when there are no touches.
			string debugOutput = null;
			for (int _i = 0; _i < Input.touches.Length; _i++)
			{
				Touch touch = Input.touches[_i];
				debugOutput = debugOutput + touch.position + " " + touch.phase + "\n";
			}
			touchOutputText.text = debugOutput;
		}

		public virtual void Main() 
		{
		}
	}
