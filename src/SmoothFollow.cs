using UnityEngine;


// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {

	public Transform target;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	/// <summary>
	/// LateUpdate runs after the target moves in Update, so the camera uses this frame's position.
	/// </summary>
	public virtual void LateUpdate () {

	    if (!target)
	        return;
	    var wantedRotationAngle = target.eulerAngles.y;
	    var wantedHeight = target.position.y + height;
	    
	    var currentRotationAngle = transform.eulerAngles.y;
	    var currentHeight = transform.position.y;
	    
	    // Only yaw and height are damped; with damping 3 at 60 fps each frame closes 5% of the
	    // angle gap.
	    currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
	    
	    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	    
	    var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	    
	    // Set the position of the camera on the x-z plane to:
	    // distance meters behind the target
	    transform.position = target.position;
	    // Places the camera distance units, 10 by default, behind the target along the damped
	    // heading.
	    transform.position -= currentRotation * Vector3.forward * distance;
	    
	    // Set the height of the camera
	    Vector3 position = transform.position;
	    position.y = currentHeight;
	    transform.position = position;
	    
	    //Always look at the target    
	    transform.LookAt (target);

	}
}
