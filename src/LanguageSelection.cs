/*
 * Fills the sibling popup list with the names of the loaded language assets and passes picks back
 * to the localization singleton. Start fills the list before registering this object to receive
 * OnLanguageSelection messages.
 */
using UnityEngine;

/// <summary>
/// This script is used to change the current language of your application.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		UpdateList();

		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}
	
	void UpdateList ()
	{
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			// Clearing first keeps repeated calls from duplicating entries; null asset slots are
			// skipped.
			mList.items.Clear();
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				if (asset != null) mList.items.Add(asset.name);
			}
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = language;
	}
}
