using UnityEngine;
using System.Collections;

/// <summary>
/// The loader shown before each fight: one cell per opponent, the beaten ones crossed out and the
/// next one highlighted, then the fight loads, or the intermission when GameSession asks for it.
/// </summary>
public class SceneLoader : MonoBehaviour
{
	public EnemyLoadingCell[] cells;
	public float cellDelay = 0.2f;
	public float loadDelay = 2.5f;
	public AudioClip bypassSound;
	public AudioClip selectSound;

	IEnumerator Start()
	{
		if (GameSession.skipLoaderImages)
		{
			GameSession.skipLoaderImages = false;
		}
		else
		{
			ShowCells();
			yield return new WaitForSeconds(loadDelay);
		}

		if (GameSession.autoLoadIntermission)
		{
			GameSession.autoLoadIntermission = false;
			Application.LoadLevel(GLO.tutorialLevel);
		}
		else
		{
			Application.LoadLevel(GLO.fightLevel);
		}
	}

	void ShowCells()
	{
		int next = 0;
		BeastBoxingInfo.Instance.characterToMatch.TryGetValue(GameSession.nextOpponentName, out next);
		for (int i = 0; i < cells.Length && i < GLO.NUM_OPPONENTS; i++)
		{
			if (i <= Mathf.Max(next, PlayerProfile.highestMatch))
				cells[i].SetCharacter(BeastBoxingInfo.Instance.matchCharacters[i]);
			else
				cells[i].SetUnknown();

			if (i < next)
				StartCoroutine(cells[i].SetBypassed(cellDelay * i, bypassSound));
			else if (i == next)
				StartCoroutine(cells[i].SetSelected(cellDelay * i, selectSound));
		}
	}
}
