using UnityEngine;

/// <summary>
/// Store has no behaviour; both methods are empty.
/// </summary>
public class Store : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	void Start()
	{
	}
}
