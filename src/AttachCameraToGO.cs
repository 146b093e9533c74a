/*
 * Runs after the frame's other updates and moves this object onto the attachment's position and
 * rotation, then turns it by a local offset.
 */
using UnityEngine;

[System.Serializable]
public class AttachCameraToGO : MonoBehaviour
{
	public GameObject attachment;
	public Vector3 localRotationApply = new Vector3(0, 180, 0);
	
	public virtual void LateUpdate ()
	{
		transform.position = attachment.transform.position;
		transform.rotation = attachment.transform.rotation;
		transform.Rotate(localRotationApply);
	}
}
