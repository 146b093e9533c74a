/*
 * Builds a curve with three keys at times 0, 4 and 8, all with value 0 but different in-tangents.
 * Each frame it moves the object so that x is the time and y is the curve's value at that time.
 */
using UnityEngine;

public class KeyframeTester : MonoBehaviour {
	
	public AnimationCurve anim = new AnimationCurve();
	
	public virtual void Start () {
		Keyframe[] keys = new Keyframe[3];
		keys[0] = new Keyframe(0, 0);
		keys[0].inTangent = 0;
		keys[1] = new Keyframe(4, 0);
		keys[1].inTangent = 5;
		keys[2] = new Keyframe(8, 0);
		keys[2].inTangent = 90;
		anim = new AnimationCurve(keys);
	}
	
	public virtual void Update () {
		transform.position = new Vector3(Time.time, anim.Evaluate(Time.time), 0);	
	}
}
