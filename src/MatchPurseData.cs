using UnityEngine;

/// <summary>
/// Career match purses from Resources/Data/MatchPurseData: the row is the match and the column
/// the playthrough, as in RematchPurseData but with no interest scaling.
/// </summary>
public class MatchPurseData
{
	public QuickCSV csvData = new QuickCSV();

	private static MatchPurseData _instance = null;
	public static MatchPurseData instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MatchPurseData();
				_instance.csvData.LoadFromResources("Data/MatchPurseData");
			}
			return _instance;
		}
	}

	public int GetValue(int match, int playthrough)
	{
		return int.Parse(csvData.Get(match, playthrough));
	}
}
