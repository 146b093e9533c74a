using UnityEngine;

/// <summary>
/// One row of the character's stat panel: the skill's value and what the equipped gear adds.
/// </summary>
public class StatRow : MonoBehaviour
{
	public UILabel valueLabel;
	public UILabel bonusLabel;

	/// <summary>
	/// A percentage value (0.5) reads "50%", else it is rounded (100). The bonus is a share: with
	/// additive it is added to the value, otherwise it scales it.
	/// </summary>
	public void UpdateRow(float value, float bonus, bool percentage, bool additive)
	{
		float total = additive ? value + bonus : value * (1f + bonus);
		valueLabel.text = percentage ? Mathf.RoundToInt(total * 100f) + "%" : Mathf.RoundToInt(total).ToString();
		if (bonus == 0f)
			bonusLabel.text = string.Empty;
		else
			bonusLabel.text = (bonus > 0f ? "[00ff00]+" : "[ff0000]") + (bonus * 100f).ToString("0") + "%";
	}
}
