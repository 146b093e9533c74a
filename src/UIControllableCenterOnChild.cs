using UnityEngine;

/// <summary>
/// On a scrolling table of items: centres the table on an item (a click sends CenterOnObject, the
/// panel's key navigator OnButtonKeyNavigation) and reports the centred item to target with
/// centeredMessage. Recenter picks the first item shown.
/// </summary>
public class UIControllableCenterOnChild : MonoBehaviour
{
	public GameObject target;
	public string centeredMessage;

	private GameObject centered;

	public void CenterOnObject(GameObject item)
	{
		if (item == null)
			return;
		centered = item;
		transform.localPosition = -item.transform.localPosition;
		UICamera.selectedObject = item;
		if (target != null)
			target.SendMessage(centeredMessage, item, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The panel's key navigator reports a selection moved by the arrow keys: centres on that item.</summary>
	void OnButtonKeyNavigation()
	{
		GameObject item = UICamera.selectedObject;
		if (item != centered && item.transform.parent == transform)
			CenterOnObject(item);
	}

	/// <summary>After the items were built or filtered: relinks their keys, then centres.</summary>
	public void Recenter()
	{
		UIGridElementKeySetter keys = GetComponent<UIGridElementKeySetter>();
		if (keys != null)
			keys.ReassignUIButtonKeysWithinGrid();
		if (centered != null && NGUITools.GetActive(centered))
		{
			CenterOnObject(centered);
			return;
		}
		foreach (Transform child in transform)
		{
			if (NGUITools.GetActive(child.gameObject))
			{
				CenterOnObject(child.gameObject);
				return;
			}
		}
	}
}
