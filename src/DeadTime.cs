/*
 * Destroys its GameObject deadTime seconds after Awake; zero destroys it this frame.
 */
using UnityEngine;

public class DeadTime: MonoBehaviour
{
	public float deadTime = 0.0f;

	
	void  Awake ()
	{
		Object.Destroy (gameObject, deadTime);
	}
}
