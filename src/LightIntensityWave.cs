/*
 * Makes the attached light's intensity swing between 0 and twice the amplitude, following a sine
 * of time scaled by frequency.
 */
using UnityEngine;

public class LightIntensityWave : MonoBehaviour
{
	private Light light;
	public float amplitude = 1.0f;
	public float frequency = 1.0f;
	void Start () 
	{
		light = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		light.intensity = amplitude *(1.0f+Mathf.Sin( Time.time * frequency ));
	}
}
