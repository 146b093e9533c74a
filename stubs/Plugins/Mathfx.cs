// Replacement for the Mathfx helper script (not the original): easing between two values.
using UnityEngine;

public static class Mathfx
{
	/// <summary>Smooth start and end: 3t^2 - 2t^3.</summary>
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}

	/// <summary>Slow start, fast end (a quarter cosine).</summary>
	public static float EaseIn(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, 1.0f - Mathf.Cos(Mathf.Clamp01(value) * Mathf.PI * 0.5f));
	}

	/// <summary>Fast start, slow end (a quarter sine).</summary>
	public static float EaseOut(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, Mathf.Sin(Mathf.Clamp01(value) * Mathf.PI * 0.5f));
	}

	/// <summary>Hops that shrink to rest: 0 at the start and the end.</summary>
	public static float Bounce(float x)
	{
		x = Mathf.Clamp01(x);
		return Mathf.Abs(Mathf.Sin(3f * Mathf.PI * x * x) * (1f - x));
	}
}
