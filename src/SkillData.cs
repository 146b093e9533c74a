using UnityEngine;

/// <summary>
/// The player's skill values by level, from Resources/Data/SkillData: one row per level, one
/// column per SkillType.
/// </summary>
public class SkillData
{
	public enum SkillType { Strength = 0, Speed, Health, Defense, BlockDefense, Energy }

	public QuickCSV csvData = new QuickCSV();

	private static SkillData _instance = null;
	public static SkillData instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SkillData();
				_instance.csvData.LoadFromResources("Data/SkillData");
			}
			return _instance;
		}
	}

	public float GetValue(SkillType type, int level)
	{
		return float.Parse(csvData.Get(level, (int)type), System.Globalization.CultureInfo.InvariantCulture);
	}
}
