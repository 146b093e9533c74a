using UnityEngine;

/// <summary>
/// On a stage prefab: where the stage sits and the reverb its hall gives the sound.
/// </summary>
public class Stage : MonoBehaviour
{
	public Vector3 stageOffset = Vector3.zero;
	public AudioReverbPreset reverbPreset = AudioReverbPreset.Arena;
}
