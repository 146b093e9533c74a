using UnityEngine;
using System.Collections;

/// <summary>
/// The credits level: after its time, or on any key, it goes back to scene select when the
/// ending sent the player here (GameSession.backToSceneSelectFromCredits), else to the main menu.
/// </summary>
public class Credits : MonoBehaviour
{
	public float duration = 20f;

	private bool leaving;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(duration);
		Leave();
	}

	void Update()
	{
		if (Input.anyKeyDown)
			Leave();
	}

	void Leave()
	{
		if (leaving)
			return;
		leaving = true;
		string level = GameSession.backToSceneSelectFromCredits ? GLO.sceneSelectLevel : GLO.mainMenuLevel;
		GameSession.backToSceneSelectFromCredits = false;
		Application.LoadLevel(level);
	}
}
