/*
 * Dresses a character's layered sprites from the player's equipped gear and totals that gear's
 * stat bonuses. UpdateOutfit and GetTotalModifiers both read
 * PlayerInventory.instance.equippedGearIds and resolve each id through the items catalogue: the
 * first sets sprite names and visibility, the second sums bonuses. FlashItem replays a tween on
 * the sprites of one slot, and the masked property switches the head, arms and tail between two
 * looks. Awake clears the mask before Start draws the outfit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterOutfitter : MonoBehaviour
{

	/// <summary>
	/// Turns gear ids from the inventory into items for both UpdateOutfit and GetTotalModifiers.
	/// </summary>
	public OutfitStoreItems items;

	public UISprite accessorySprite;
	public UISprite shoulderSpriteLeft;
	public UISprite shoulderSpriteRight;
	public UISprite armBandSpriteLeft;
	public UISprite armBandSpriteRight;
	public UISprite armorSprite;
	public UISprite pantsSprite;
	public UISprite glovesSpriteFront;
	public UISprite glovesSpriteRear;
	/// <summary>
	/// The three masked parts are switched together, opposite to unmaskedHead; the setter checks
	/// only maskedHead, so once that is assigned all four must be.
	/// </summary>
	public UISprite maskedHead;
	public UISprite maskedArms;
	public UISprite maskedTail;
	public UISprite unmaskedHead;

	public bool masked
	{
		get	{
			// Reads only unmaskedHead, so with it unassigned the character counts as unmasked.
			if (unmaskedHead != null)
				return !unmaskedHead.enabled;
			return false;
		}
		set	{
			if (maskedHead != null) {
				maskedHead.enabled = value;
				maskedArms.enabled = value;
				maskedTail.enabled = value;
				unmaskedHead.enabled = !value;
			}
		}
	}

	public void FlashItem(OutfitItem.Type type) {
		// Restarts the tween on each sprite of the slot; paired slots flash both sides, and a type
		// with no case here does nothing.
		switch (type) {
		case OutfitItem.Type.Accessory:
			// Reset runs before Play so the flash starts over rather than continuing from where an
			// earlier one left off.
			accessorySprite.GetComponent<UITweener>().Reset();
			accessorySprite.GetComponent<UITweener>().Play(true);
			break;
		case OutfitItem.Type.ArmBand:
			armBandSpriteRight.GetComponent<UITweener>().Reset();
			armBandSpriteRight.GetComponent<UITweener>().Play(true);
			armBandSpriteLeft.GetComponent<UITweener>().Reset();
			armBandSpriteLeft.GetComponent<UITweener>().Play(true);
			break;
		case OutfitItem.Type.Armor:
			armorSprite.GetComponent<UITweener>().Reset();
			armorSprite.GetComponent<UITweener>().Play(true);
			break;
		case OutfitItem.Type.Shoulders:
			shoulderSpriteLeft.GetComponent<UITweener>().Reset();
			shoulderSpriteLeft.GetComponent<UITweener>().Play(true);
			shoulderSpriteRight.GetComponent<UITweener>().Reset();
			shoulderSpriteRight.GetComponent<UITweener>().Play(true);
			break;
		case OutfitItem.Type.Gloves:
			glovesSpriteFront.GetComponent<UITweener>().Reset();
			glovesSpriteFront.GetComponent<UITweener>().Play(true);
			glovesSpriteRear.GetComponent<UITweener>().Reset();
			glovesSpriteRear.GetComponent<UITweener>().Play(true);
			break;
		case OutfitItem.Type.Pants:
			pantsSprite.GetComponent<UITweener>().Reset();
			pantsSprite.GetComponent<UITweener>().Play(true);
			break;
		}
	}

	/// <summary>
	/// Only a missing accessorySprite stops this early. Every slot name must be a key in
	/// equippedGearIds; an id that resolves to no item shows its slot empty.
	/// </summary>
	public void UpdateOutfit()
	{
		if (accessorySprite == null)
			return;

		// Each slot is looked up with the enum name as a string key. A missing item falls back to
		// "defaultGear", which hides the slot, and so does an item whose own sprite name is
		// "defaultGear".
		OutfitItem accessoryItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Accessory.ToString()]);
		string accessorySpriteName = accessoryItem != null ? accessoryItem.gearSpriteName : "defaultGear";
		if (accessorySpriteName == "defaultGear") {
			accessorySprite.enabled = false;
		} else {
			accessorySprite.spriteName = accessorySpriteName;
			accessorySprite.enabled = true;
			// MakePixelPerfect comes after the sprite name is set so the widget is sized to the
			// new sprite.
			accessorySprite.MakePixelPerfect();
		}

		OutfitItem ArmBandItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.ArmBand.ToString()]);
		string ArmBandSpriteName = ArmBandItem != null ? ArmBandItem.gearSpriteName : "defaultGear";
		if (ArmBandSpriteName == "defaultGear") {
			armBandSpriteRight.enabled = false;
			armBandSpriteLeft.enabled = false;
		} else {
			// Paired parts share one base name with side suffixes: a gearSpriteName of "Spiked"
			// yields "Spiked-Left" and "Spiked-Right".
			armBandSpriteLeft.spriteName = ArmBandSpriteName + "-Left";
			armBandSpriteLeft.enabled = true;
			armBandSpriteRight.spriteName = ArmBandSpriteName + "-Right";
			armBandSpriteRight.enabled = true;
			armBandSpriteLeft.MakePixelPerfect();
			armBandSpriteRight.MakePixelPerfect();
		}

		OutfitItem ShoulderPadItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Shoulders.ToString()]);
		string ShoulderPadSpriteName = ShoulderPadItem != null ? ShoulderPadItem.gearSpriteName : "defaultGear";
		if (ShoulderPadSpriteName == "defaultGear") {
			shoulderSpriteLeft.enabled = false;
			shoulderSpriteRight.enabled = false;
		} else {
			shoulderSpriteLeft.spriteName = ShoulderPadSpriteName + "-Left";
			shoulderSpriteLeft.enabled = true;
			shoulderSpriteRight.spriteName = ShoulderPadSpriteName + "-Right";
			shoulderSpriteRight.enabled = true;
			shoulderSpriteLeft.MakePixelPerfect();
			shoulderSpriteRight.MakePixelPerfect();
		}
		OutfitItem armorItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Armor.ToString()]);
		string armorSpriteName = armorItem != null ? armorItem.gearSpriteName : "defaultGear";
		if (armorSpriteName == "defaultGear") {
			armorSprite.enabled = false;
		} else {
			armorSprite.spriteName = armorSpriteName;
			armorSprite.enabled = true;
			armorSprite.MakePixelPerfect();
		}

		OutfitItem pantsItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Pants.ToString()]);
		string pantsSpriteName = pantsItem != null ? pantsItem.gearSpriteName : "defaultGear";
		if (pantsSpriteName == "defaultGear") {
			pantsSprite.enabled = false;
		} else {
			pantsSprite.spriteName = pantsSpriteName;
			pantsSprite.enabled = true;
			pantsSprite.MakePixelPerfect();
		}

		OutfitItem glovesItem = items.GetItemById(PlayerInventory.instance.equippedGearIds[OutfitItem.Type.Gloves.ToString()]);
		string glovesSpriteName = glovesItem != null ? glovesItem.gearSpriteName : "defaultGear";
		if (glovesSpriteName == "defaultGear") {
			glovesSpriteFront.enabled = false;
			glovesSpriteRear.enabled = false;
		} else {
			glovesSpriteFront.spriteName = glovesSpriteName + "-Front";
			glovesSpriteFront.enabled = true;
			glovesSpriteFront.MakePixelPerfect();
			// The rear glove sprite takes the "-Back" suffix, not "-Rear".
			glovesSpriteRear.spriteName = glovesSpriteName + "-Back";
			glovesSpriteRear.enabled = true;
			glovesSpriteRear.MakePixelPerfect();
		}
	}


	public Dictionary<OutfitItem.Modifier, float> GetTotalModifiers()
	{
		// Every key is seeded with zero because the += below reads the key first, and the
		// Dictionary indexer throws on a key that is not present.
		Dictionary<OutfitItem.Modifier, float> modifiers = new Dictionary<OutfitItem.Modifier, float>(); 
		modifiers.Add (OutfitItem.Modifier.Accuracy, 0f);
		modifiers.Add (OutfitItem.Modifier.Attack, 0f);
		modifiers.Add (OutfitItem.Modifier.Coins, 0f);
		modifiers.Add (OutfitItem.Modifier.Defense, 0f);
		modifiers.Add (OutfitItem.Modifier.Speed, 0f);
		modifiers.Add (OutfitItem.Modifier.Power, 0f);
		modifiers.Add (OutfitItem.Modifier.Health, 0f);
		modifiers.Add (OutfitItem.Modifier.Block, 0f);
		// Sums over every equipped id regardless of slot: two items with accuracyBonus 2 and 3
		// give Accuracy 5. An unknown id only logs a warning and adds nothing.
		foreach(string gearId in PlayerInventory.instance.equippedGearIds.Values)
		{
			OutfitItem item = items.GetItemById(gearId);
			if (item != null)
			{
				modifiers[OutfitItem.Modifier.Accuracy] +=  item.accuracyBonus;
				modifiers[OutfitItem.Modifier.Coins] += item.coinBonus;
				modifiers[OutfitItem.Modifier.Attack] += item.attackBonus;
				modifiers[OutfitItem.Modifier.Defense] += item.defenseBonus;
				modifiers[OutfitItem.Modifier.Speed] += item.speedBonus;
				modifiers[OutfitItem.Modifier.Power] += item.powerBonus;
				modifiers[OutfitItem.Modifier.Health] += item.healthBonus;
				modifiers[OutfitItem.Modifier.Block] += item.blockBonus;	
			}
			else {
				Debug.LogWarning("Item for id " + gearId + " not found!");
			}
		}
		return modifiers;
	}

	void Awake()
	{
		// Shows the unmasked head and hides the masked parts before the first frame.
		masked = false;
	}

	void Start()
	{
		// Start runs after Awake, so the outfit is drawn with the mask already cleared.
		UpdateOutfit();
	}
}
