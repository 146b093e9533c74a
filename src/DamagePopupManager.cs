using UnityEngine;

/// <summary>
/// Shows the damage of each landed punch as a UnitDamagePopup (popupPrefab) over the target.
/// </summary>
public class DamagePopupManager : MonoBehaviour
{
	public Transform target;
	public GameObject popupPrefab;

	public void CreatePopup(string text)
	{
		UnitDamagePopup popup = NGUITools.AddChild(gameObject, popupPrefab).GetComponent<UnitDamagePopup>();
		popup.target = target;
		popup.text = text;
	}
}
