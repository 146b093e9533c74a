// Replacement for the MotionBlur image effect (not the original): keeps its settings, draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
