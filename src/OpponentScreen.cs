/*
 * A MonoBehaviour whose Update is empty, so it does nothing each frame.
 */
using UnityEngine;
public class OpponentScreen : MonoBehaviour
{
	public virtual void Update()
	{
	}
}
