/*
 * Holds one achievement's numeric id, display title and icon texture as plain read-write
 * properties, with no validation or change notification.
 */
using UnityEngine;

public class AchievementDef
{
	private int _achievementId;

	private string _title;

	private Texture2D _icon;

	public int achievementId
	{
		get
		{
			return _achievementId;
		}
		set
		{
			_achievementId = value;
		}
	}

	public string title
	{
		get
		{
			return _title;
		}
		set
		{
			_title = value;
		}
	}

	public Texture2D icon
	{
		get
		{
			return _icon;
		}
		set
		{
			_icon = value;
		}
	}
}
