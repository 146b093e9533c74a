using UnityEngine;

/// <summary>
/// Plain holder for an achievement's id, title and icon.
/// </summary>
public class AchievementDef
{
	private int _achievementId;

	private string _title;

	private Texture2D _icon;

	public int achievementId
	{
		get
		{
			return this._achievementId;
		}
		set
		{
			this._achievementId = value;
		}
	}

	public string title
	{
		get
		{
			return this._title;
		}
		set
		{
			this._title = value;
		}
	}

	public Texture2D icon
	{
		get
		{
			return this._icon;
		}
		set
		{
			this._icon = value;
		}
	}
}
