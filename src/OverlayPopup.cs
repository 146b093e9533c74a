using UnityEngine;

/// <summary>
/// A popup over the screen with a title and a description. A one-time popup is shown once per
/// key, remembered in PlayerPrefs.
/// </summary>
public class OverlayPopup : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel descriptionLabel;

	public void OpenWithTitle(string key, string title, string description, bool oneTime)
	{
		if (oneTime && PlayerPrefs.GetInt("OverlayPopupShown_" + key, 0) == 1)
			return;
		PlayerPrefs.SetInt("OverlayPopupShown_" + key, 1);
		titleLabel.text = title;
		descriptionLabel.text = description;
		NGUITools.SetActive(gameObject, true);
	}
}
