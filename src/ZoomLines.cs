/*
 * Shows a zoom-lines mesh for a given time while the main camera stops drawing layer 10. Show and
 * ShowEased take the same steps. Each removes layer 10 from the culling mask and enables the
 * renderer. Each has PlaneAnimator fade the colour from gray to black over three quarters of the
 * duration. Each then waits the full duration, restores the layer and hides the mesh.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(PlaneAnimator))]
[Serializable]
	public class ZoomLines : MonoBehaviour
	{
		private MeshRenderer meshRenderer;

		private PlaneAnimator animator;

		public Vector3 startScale = new Vector3(1f, 1f, 1f);

		public Vector3 endScale = new Vector3(2f, 1f, 2f);

		private Transform myTransform;

		public Vector3 initialPosition;

		private Camera mainCamera;

		public virtual IEnumerator Show(float duration, float rotationSpeed) 
		{
			int stageMask = (1 << 10);
			// Clearing bit 10 here and setting it again afterwards leaves layer 10 visible at the
			// end, even if it was hidden before.
			mainCamera.cullingMask = (mainCamera.cullingMask & ~stageMask);
			meshRenderer.enabled = true;
			animator.SetColor(Color.gray);
			animator.AnimateColor(Color.black, duration * 0.75f);
			yield return new WaitForSeconds(duration);
			mainCamera.cullingMask = (mainCamera.cullingMask | stageMask);
			Hide();
		}

		public virtual IEnumerator ShowEased(float duration, float rotationSpeed) 
		{
			int stageMask = (1 << 10);
			mainCamera.cullingMask = (mainCamera.cullingMask & ~stageMask);
			meshRenderer.enabled = true;
			animator.SetColor(Color.gray);
			animator.AnimateColor(Color.black, duration * 0.75f);
			yield return new WaitForSeconds(duration);
			mainCamera.cullingMask = (mainCamera.cullingMask | stageMask);
			Hide();
		}

		public virtual void Hide() 
		{
			meshRenderer.enabled = false;
		}

		public virtual void Awake() 
		{
			// RequireComponent makes sure a PlaneAnimator is present to fetch.
			animator = (PlaneAnimator)GetComponent(typeof(PlaneAnimator));
			meshRenderer = (MeshRenderer)renderer;
			mainCamera = Camera.main;
			myTransform = transform;
		}

		public virtual void Start() 
		{
			// Changing sharedMaterial affects every renderer that uses this material, not only
			// this one.
			meshRenderer.sharedMaterial.color = Color.white;
			animator.SetColor(new Color(0, 0, 0, 1));
		}

		public virtual void Main() 
		{
		}
	}
