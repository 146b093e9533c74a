/*
 * On click, selects selectOnClick's object unless this object's UIButton is disabled.
 */
using UnityEngine;

public class UIButtonKeysWithDisable : UIButtonKeys {
	void OnClick()
	{
		if(enabled)
		{
			if(selectOnClick != null) {
				// A missing UIButton counts as enabled.
				if(GetComponent<UIButton>() == null || GetComponent<UIButton>().isEnabled)
				{
					UICamera.selectedObject = selectOnClick.gameObject;
				}
			}
		}
	}
}
