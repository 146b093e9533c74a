/*
 * Finds the GameCenterIntegration if none is assigned and records the button's screen rectangle. A
 * left-button release inside that rectangle only writes a log line.
 */
using UnityEngine;
[RequireComponent(typeof(GUITexture))]
public class OpenLeaderboardsButton : MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		if( gameCenterIntegration == null )
		{
			gameCenterIntegration = FindObjectOfType(typeof(GameCenterIntegration)) as GameCenterIntegration;
		}
		myGT = GetComponent<GUITexture>();
		yield return null;
		// The rect is read one frame after start. Until then it is a zero-size Rect, so clicks
		// never match.
		textureRect = myGT.GetScreenRect();
	}

	public virtual void Update()
	{
		if( Input.GetMouseButtonUp( 0 ) && textureRect.Contains( Input.mousePosition ) )
		{
			Debug.Log("Opening GameCenter Leaderboards");
		}
	}

	private GUITexture myGT;
	private Rect textureRect;
	public GameCenterIntegration gameCenterIntegration;
}
