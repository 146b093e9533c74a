/*
 * Shows the status of one outfit item in a list. displayContext decides which flag drives the
 * label: purchased in Store, equipped in Inventory. The other flag is still stored but changes
 * nothing on screen.
 */
using UnityEngine;

public class EquipmentItem : MonoBehaviour
{

	public OutfitItem item;
	public UISprite equippedSprite;
	public UISprite itemSprite;
	public UILabel statusLabel;
	public Color purchasedColor;
	public Context displayContext;

	bool _purchased;
	public bool purchased
	{
		get {return _purchased;}
		set {
			_purchased = value;
			if (displayContext == Context.Store)
			{
				if (_purchased)
				{
					statusLabel.enabled = true;
					statusLabel.text = "OWNED";
					itemSprite.color = purchasedColor;
				}
				else
				{
					statusLabel.enabled = false;
					itemSprite.color = Color.white;
				}
			}
		}
	}

	bool _equipped;
	public bool equipped
	{
		get {return _equipped;}
		set {
			_equipped = value;
			if (displayContext == Context.Inventory)
			{
				if (_equipped)
				{
					statusLabel.enabled = true;
					statusLabel.text = "EQUIPPED";
				}
				else
				{
					statusLabel.enabled = false;
					// Equipping never tints, so clearing it only resets the color to white.
					itemSprite.color = Color.white;
				}
			}
		}
	}

	void Awake() {
		statusLabel.enabled = false;
		itemSprite.color = Color.white;
	}

	public enum Context
	{
		Inventory,
		Store
	}

}
