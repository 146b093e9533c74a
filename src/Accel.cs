/*
 * Smooths device acceleration with a low-pass filter, seeded in Start and stepped once per
 * LowPassValue call.
 */
using UnityEngine;

public class Accel : MonoBehaviour
{
	float AccelerometerUpdateInterval = 1.0f / 60.0f;
	float LowPassKernelWidthInSeconds = 0.05f;
	float LowPassFilterFactor;
	Vector3 lowPassValue = Vector3.zero;

	public Accel()
	{
		// Lerp weight: (1/60)/0.05 ≈ 0.33.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	}
	
	void  Start ()
	{
		lowPassValue = Input.acceleration;
	}
	
	public Vector3 LowPassValue() 
	{
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
}
