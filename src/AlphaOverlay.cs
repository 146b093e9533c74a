/*
 * Shows or hides a UIWidget on the texture transform and spins that transform about its local
 * forward axis each frame. Start sets the initial visibility from showOnStart, and Show and Hide
 * change it later. The rotation runs whether or not the widget is shown.
 */
using System;
using UnityEngine;

[Serializable]
	public class AlphaOverlay : MonoBehaviour
	{
		public Transform texture;

		public bool showOnStart;

		public int rotationSpeed = 10;

		public virtual void Start()
		{
			if (showOnStart)
			{
				texture.GetComponent<UIWidget>().enabled = true;
			}
			else
			{
				texture.GetComponent<UIWidget>().enabled = false;
			}
		}

		public virtual void Show() 
		{
			texture.GetComponent<UIWidget>().enabled = true;
		}

		public virtual void Hide() 
		{
			texture.GetComponent<UIWidget>().enabled = false;
		}

		public virtual void Update() 
		{
			if (enabled)
			{
				texture.RotateAroundLocal(Vector3.forward, rotationSpeed * Time.deltaTime);
			}
		}

		public virtual void Main() 
		{
		}
	}
