/*
 * One shared instance loads an opponent's table through QuickCSV. A Characteristic's position
 * picks the row, and the playthrough picks the column, capped at the row's last entry.
 */
using UnityEngine;

/// <summary>
/// Each opponent's values from Resources/Data/Enemies/model: one row per Characteristic, one
/// column per playthrough (the last column serves every later playthrough).
/// </summary>
public class EnemyData
{
	/// <summary>
	/// This order must match the row order of every model file, because GetValue uses these numbers
	/// as row indices.
	/// </summary>
	public enum Characteristic
	{
		BREAKS_GUARD = 0, IDLE_TIME, MOVE_SPEED, MAX_HEALTH, ENERGY_REGEN_RATE, BLOCK_IDLE_SPEED,
		JAB_DAMAGE, HOOK_DAMAGE, UPPERCUT_DAMAGE, SPECIAL_DAMAGE, SPECIAL_ENERGY_COST,
		BLOCK_CHANCE, DODGE_CHANCE, JAB_AFTER_DODGE_CHANCE, JAB_STARTS_COMBO_CHANCE, COUNTER_LIKELIHOOD,
		HITS_BEFORE_DEFENSIVE, DEFENSIVE_TIMEOUT, STAGGER_REGEN_TIME,
		JAB_SPEED, HOOK_SPEED, UPPERCUT_SPEED, DAMAGE_SPEED, CUE_SPEED, IDLE_SPEED, SPECIAL_ATTACK_SPEED
	}

	public QuickCSV csvData = new QuickCSV();
	private string loadedModel;

	private static EnemyData _instance = null;
	public static EnemyData instance
	{
		get
		{
			if (_instance == null)
				_instance = new EnemyData();
			return _instance;
		}
	}

	public void LoadOpponent(string modelName)
	{
		// Asking for the loaded model again keeps its table, and another model replaces it.
		if (loadedModel == modelName)
			return;
		csvData = new QuickCSV();
		csvData.LoadFromResources("Data/Enemies/" + modelName);
		loadedModel = modelName;
	}

	public float GetValue(Characteristic characteristic, int playthrough)
	{
		string[] row = csvData.data[(int)characteristic];
		// A three-value row asked for playthrough 5 reads index Min(5, 2) = 2, and invariant
		// culture parses "0.5" the same in any locale.
		return float.Parse(row[Mathf.Min(playthrough, row.Length - 1)], System.Globalization.CultureInfo.InvariantCulture);
	}
}
