/*
 * A coroutine asks the API for scores under one time filter and waits for the reply. It then
 * writes one ranked line into each row label, blanks rows with no entry, and shows a notice when
 * the reply has no score list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The endless challenge's online table: one label per place, filled from the API's scores for
/// the chosen time filter.
/// </summary>
public class LeaderboardDisplay : MonoBehaviour
{
	public UILabel[] rows;
	public GameObject activityIndicator;
	public UILabel statusLabel;

	public IEnumerator RefreshHighScores(LeaderboardTimeFilter filter, bool showActivity)
	{
		if (showActivity && activityIndicator != null)
			NGUITools.SetActive(activityIndicator, true);

		WWW www = new WWW(GLO.apiEndpoint + "?type=scores&filter=" + filter.ToString().ToLower());
		yield return www;

		if (activityIndicator != null)
			NGUITools.SetActive(activityIndicator, false);
		Hashtable table = www.error == null ? MiniJSON.jsonDecode(www.text) as Hashtable : null;
		ArrayList scores = table != null ? table["scores"] as ArrayList : null;
		if (statusLabel != null)
			statusLabel.text = scores == null ? "Leaderboards are unavailable." : string.Empty;

		for (int i = 0; i < rows.Length; i++)
		{
			// Rows beyond the returned scores get empty text: with 3 scores and 5 rows, rows 4 and
			// 5 are blanked.
			Hashtable entry = scores != null && i < scores.Count ? (Hashtable)scores[i] : null;
			rows[i].text = entry == null ? string.Empty : (i + 1) + ". " + entry["name"] + "  " + entry["score"];
		}
	}
}
