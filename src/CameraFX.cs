using UnityEngine;
using System.Collections;

/// <summary>
/// Camera effects: a shake that dies away, then the camera back where it was.
/// </summary>
public class CameraFX : MonoBehaviour
{
	private bool shaking;

	/// <summary>
	/// amount is the largest offset, frequency the shakes per second and duration their length;
	/// with decay the shake shrinks to nothing by the end.
	/// </summary>
	public void Shake(float amount, float frequency, float duration, bool decay)
	{
		if (!shaking)
			StartCoroutine(DoShake(amount, frequency, duration, decay));
	}

	private IEnumerator DoShake(float amount, float frequency, float duration, bool decay)
	{
		shaking = true;
		Vector3 origin = transform.localPosition;
		float startTime = Time.time;
		while (Time.time - startTime < duration)
		{
			float elapsed = Time.time - startTime;
			float strength = decay ? amount * (1f - elapsed / duration) : amount;
			transform.localPosition = origin + new Vector3(Mathf.Sin(elapsed * frequency * 2f * Mathf.PI) * strength, Random.Range(-strength, strength), 0f);
			yield return null;
		}
		transform.localPosition = origin;
		shaking = false;
	}
}
