using UnityEngine;

/// <summary>
/// Shows the damage of each landed punch as a UnitDamagePopup over the target.
/// </summary>
public class DamagePopupManager : MonoBehaviour
{
	public Transform target;
	public GameObject popupPrefab;

	public void CreatePopup(string text)
	{
		GameObject go = popupPrefab != null ? NGUITools.AddChild(gameObject, popupPrefab) : NGUITools.AddChild(gameObject);
		UnitDamagePopup popup = go.GetComponent<UnitDamagePopup>();
		if (popup == null)
			popup = go.AddComponent<UnitDamagePopup>();
		popup.target = target;
		popup.text = text;
	}
}
