/*
 * A component whose only method, Main, is empty.
 */
using System;
using UnityEngine;

 
[Serializable]
	public class AnimatedSprite : MonoBehaviour
	{
		public virtual void Main() 
		{
		}
	}
