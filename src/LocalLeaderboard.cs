/*
 * Keeps a top-five score list, with a date for each entry, for one category, stored in two files
 * named after the category. The constructor loads both files or, if either is missing, writes a
 * zeroed list. PostScore inserts a score in descending order and rewrites both files.
 */
using System;
using UnityEngine;

public class LocalLeaderboard
{
	private int[] _topScores;

	public int[] TopScores
	{
		get
		{
			return _topScores;
		}
	}

	private string[] _scoreDates;

	public string[] ScoreDates
	{
		get
		{
			return _scoreDates;
		}
	}

	private string categoryId;

	private int numScores = 5;

	public LocalLeaderboard(string categoryId)
	{
		this.categoryId = categoryId;
		
		// Both files must exist; if only one does, both are reset to zeros and empty dates.
		if (FileIO.FileExists(FileIO.GetDocumentsPath() + "LeaderboardScores_" + categoryId) &&
		    FileIO.FileExists(FileIO.GetDocumentsPath() + "LeaderboardDates_" + categoryId))
		{
			_topScores = FileIO.ReadFileToIntArray(FileIO.GetDocumentsPath() + "LeaderboardScores_" + categoryId);
			_scoreDates = FileIO.ReadFileToStringArray(FileIO.GetDocumentsPath() + "LeaderboardDates_" + categoryId);
		}
		else
		{
			_topScores = new int[numScores];
			_scoreDates = new string[numScores];
			for (int i = 0; i < numScores; i++)
			{
				_topScores[i] = 0;
				_scoreDates[i] = string.Empty;
			}
			FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + "LeaderboardScores_" + categoryId, _topScores);
			FileIO.WriteStringArrayToFile(FileIO.GetDocumentsPath() + "LeaderboardDates_" + categoryId, _scoreDates);
		}
	}

	/// <summary>
	/// Returns the rank 0 to 4 that the score took, or -1. A score must strictly beat an entry, so
	/// ties go below it and a zero never enters an empty board. Example: posting 35 into
	/// 50,40,30,20,10 stops at rank 2, shifts 30 and 20 down and drops 10, giving 50,40,35,30,20
	/// and returning 2.
	/// </summary>
	public int PostScore(int newScore)
	{
		if (_topScores == null || _scoreDates == null)
		{
			Debug.LogError("CANNOT POST SCORE, LEADERBOARD NOT LOADED!");
			return -1;
		}
		// Loops up to numScores, so loaded files need at least five entries.
		for (int i = 0; i < numScores; i++)
		{
			if (newScore > _topScores[i])
			{
				for (int j = numScores - 1; j > i; j--)
				{
					_topScores[j] = _topScores[j - 1];
					_scoreDates[j] = _scoreDates[j - 1];
				}
				_topScores[i] = newScore;
				// Dates use local time.
				_scoreDates[i] = DateTime.Now.ToString("yyyy-MM-dd");

				FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + "LeaderboardScores_" + categoryId, _topScores);
				FileIO.WriteStringArrayToFile(FileIO.GetDocumentsPath() + "LeaderboardDates_" + categoryId, _scoreDates);

				return i;
			}
		}
		return -1;
	}
}
