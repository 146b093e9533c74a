/*
 * Shows the player's equipped gear as one icon per slot, reading the id map from PlayerInventory
 * and resolving each id through the OutfitStoreItems catalogue. Refresh runs in Start and again
 * from the store manager's UpdateCharacterInfo after an equip change, so the icons change only
 * when it is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquippedInventoryPanel : MonoBehaviour {

    public UISprite armorSprite;
    public UISprite pantsSprite;
    public UISprite glovesSprite;
    public UISprite shouldersSprite;
    public UISprite armBandsSprite;
    public UISprite accessorySprite;

    public OutfitStoreItems items;

    private void Start() {
        Refresh();
    }

    /// <summary>
    /// Each equipped id updates the icon and tooltip for its slot. A slot with no entry keeps the
    /// sprite it had before.
    /// </summary>
    public void Refresh() {
        // The dictionary keys are not used. The slot is picked from the resolved item's own type,
        // so an id stored under another slot's key still lands in its type's slot.
        foreach (KeyValuePair<string, string> entry in PlayerInventory.instance.equippedGearIds) {
            // GetItemById returns null for an unknown id, and that slot keeps its sprite.
            var item = items.GetItemById(entry.Value);
            if (item == null)
                continue;
            // Type.All has no case, so such an item changes nothing.
            switch(item.type) {
                case OutfitItem.Type.Accessory:
                    accessorySprite.spriteName = item.iconSpriteName;
                    // Each slot sprite needs a UIButtonTooltip component, since GetComponent
                    // returns null otherwise and this assignment throws. An item with no bonuses
                    // gets the tooltip "No bonuses" under its name.
                    accessorySprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
                case OutfitItem.Type.ArmBand:
                    armBandsSprite.spriteName = item.iconSpriteName;
                    armBandsSprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
                case OutfitItem.Type.Armor:
                    armorSprite.spriteName = item.iconSpriteName;
                    armorSprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
                case OutfitItem.Type.Gloves:
                    glovesSprite.spriteName = item.iconSpriteName;
                    glovesSprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
                case OutfitItem.Type.Pants:
                    pantsSprite.spriteName = item.iconSpriteName;
                    pantsSprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
                case OutfitItem.Type.Shoulders:
                    shouldersSprite.spriteName = item.iconSpriteName;
                    shouldersSprite.GetComponent<UIButtonTooltip>().text = item.name + "\n" + item.GetHumanDescription();
                    break;
            }
        }
    }
}
