using UnityEngine;

/// <summary>
/// The opponent's breathing; EnemyController holds one, nothing calls it.
/// </summary>
public class Breathing : MonoBehaviour
{
}
