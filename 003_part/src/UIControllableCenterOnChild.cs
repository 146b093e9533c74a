using UnityEngine;

/// <summary>
/// On a scrolling table of items: centres the table on an item (a click sends CenterOnObject) and
/// reports the centred item to target with centeredMessage. Recenter picks the first item shown.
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

	public void Recenter()
	{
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
