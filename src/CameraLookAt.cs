using UnityEngine;

public class CameraLookAt:MonoBehaviour
{
	public Transform target;		//The object the camera will watch
	public float damping = 6.0f;	//Camera rotation speed towards target
	public float adjustLookX;
	public float adjustLookY = 2.0f;
	public float adjustLookZ;
	public bool disable;

	/// <summary>
	/// Offset added to the look direction, copied from the adjust fields once in Awake; later edits
	/// to those fields have no effect.
	/// </summary>
	Vector3 targetLookAdjustment;  //The target's position plus a little height
	Vector3 goalPosition;
	Vector3 initialPosition;       //The camera's initial position

	public bool look;
	
	void  Awake ()
	{
		initialPosition.x = transform.position.x;
		initialPosition.y = transform.position.y;
		initialPosition.z = transform.position.z;

		targetLookAdjustment.x = adjustLookX;
		targetLookAdjustment.y = adjustLookY;
		targetLookAdjustment.z = adjustLookZ;
	}

	public Quaternion newRotation;
	
	void  LateUpdate ()
	{
		if(!disable && look)
		{
			// Throws if target is unset while looking is enabled.
			newRotation = Quaternion.LookRotation(target.position - transform.position + targetLookAdjustment);
			// Slerp by deltaTime*damping eases toward the target; with damping 6 at 60 fps each
			// frame covers about a tenth of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * damping);

		} // end if
	}
	
	public void  StartLooking ()
	{
		look = true;
	}
	
	public  void  StopLooking ()
	{
		look = false;
	}
}
