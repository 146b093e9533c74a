/*
 * Spins this object about its local forward axis by speed times the frame time, every frame, using
 * the transform cached in Awake.
 */
using System;
using UnityEngine;

[Serializable]
	public class ConstantRotation : MonoBehaviour
	{
		private Transform mTrans;

		public float speed = 10f;

		public virtual void Awake() 
		{
			mTrans = transform;
		}

		public virtual void Update() 
		{
			mTrans.RotateAroundLocal(Vector3.forward, speed * Time.deltaTime);
		}

		public virtual void Main() 
		{
		}
	}
