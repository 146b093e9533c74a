using UnityEngine;
using System.Collections;

/// <summary>
/// The flash shown at the opponent's head when a punch lands, on the side it came from.
/// </summary>
public class HitEffects : MonoBehaviour
{
	public Transform hitAttachmentPoint;
	public GameObject impactLeft;
	public GameObject impactRight;
	public float impactTime = 0.15f;

	public void Init()
	{
		if (impactLeft != null) NGUITools.SetActive(impactLeft, false);
		if (impactRight != null) NGUITools.SetActive(impactRight, false);
	}

	public IEnumerator Impact(int side)
	{
		GameObject impact = side == GLO.SIDE_LEFT ? impactLeft : impactRight;
		if (impact == null)
			yield break;
		impact.transform.position = hitAttachmentPoint.position;
		NGUITools.SetActive(impact, true);
		yield return new WaitForSeconds(impactTime);
		NGUITools.SetActive(impact, false);
	}
}
