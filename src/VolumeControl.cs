/*
 * A component whose Update method has an empty body.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour {
	
	public virtual void Update () {
	}
}
