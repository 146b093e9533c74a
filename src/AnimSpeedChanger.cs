/*
 * Sets the playback speed of every animation state on this object whose name equals animName, once
 * at start.
 */
using UnityEngine;

public class AnimSpeedChanger : MonoBehaviour
{
	public string animName = string.Empty;
	public float animSpeed = 1f;
	
	void Start()
	{
		foreach(AnimationState state in animation)
		{
			if(state.name == animName) 
			{
				state.speed = animSpeed;
			}
		}
	}
	
	void Update()
	{
	}
}
