using UnityEngine;

public class RematchPurseData
{
	public QuickCSV csvData = new QuickCSV();
	
	// Singleton-ish
	private static RematchPurseData _instance = null; 
	/// <summary>
	/// Created and loaded from Resources on first access.
	/// </summary>
	public static RematchPurseData instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new RematchPurseData();
				_instance.csvData.LoadFromResources("Data/RematchPurseData");
			}
			return _instance; 
		}
	}
	
	/// <summary>
	/// The row is the match and the column the playthrough. An out-of-range cell gives null, which
	/// int.Parse rejects.
	/// </summary>
	public int GetValue(int match, int playthrough, int matchInterest)
	{
		// look this up in data
		string value = csvData.Get(match, playthrough); 
		
		// convert the string to an int
		int valueInt = int.Parse(value);
		
		// calculate based on the match's interest level
		int finalValue = 0; 
		// Interest 5 pays in full and lower levels pay a floored fraction. For example, 300 at
		// interest 4 gives 200, and at interest 2 gives 99. Interest 1 or any other value gives a
		// quarter.
		switch (matchInterest)
		{
		case 5:
			finalValue = valueInt;
			break;
		case 4:
			finalValue = Mathf.FloorToInt(valueInt * 0.667f);
			break;
		case 3:
			finalValue = Mathf.FloorToInt(valueInt * 0.5f);
			break; 
		case 2:
			finalValue = Mathf.FloorToInt(valueInt * 0.333f);
			break;
		default:
		case 1:
			finalValue = Mathf.FloorToInt(valueInt * 0.25f);
			break;
		}
	
		// return the new value
		return finalValue;
	}
}
