/*
 * Defines the gear data: OutfitItem holds one item's slot type, cost, set, id and fractional stat
 * bonuses and turns them into display text, while OutfitStoreItems is an asset holding one item
 * array per slot. AllItems merges the arrays and sorts them by set order and then by display type
 * name, and GetItemById searches the arrays in a fixed order. GetHumanSetName produces the same
 * labels that the store's set filter maps back to keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class OutfitItem {
    /// <summary>
    /// Aliases share the integer value of their target, so as a dictionary key HP and Health are
    /// the same entry.
    /// </summary>
    public enum Modifier {
        Accuracy = 0,
        Coins,
        Attack,
        Defense,
        Speed,
        Power,
        Health,
        Block,
        // The names the fight and the recap use for the same bonuses.
        HP = Health,
        Energy = Power,
        OutputDamage = Defense,
        CoinCollection = Coins
    }

    public enum Type {
        Accessory = 0,
        ArmBand,
        Armor,
        Pants,
        Gloves,
        Shoulders,
        /// <summary>
        /// All is not a slot; the store filter uses it to mean no type filter.
        /// </summary>
        All
    }
    //Display Stuff
    public Type type;

    public int cost;
    public string name = string.Empty;
    public string setKey = string.Empty;
    public string id = string.Empty;

    /// <summary>
    /// Bonuses are fractions: 0.15 is shown as +15%.
    /// </summary>
    public float accuracyBonus;
    public float coinBonus;
    public float attackBonus;
    public float defenseBonus;
    public float speedBonus;
    public float powerBonus;
    public float healthBonus;
    public float blockBonus;

    public string iconSpriteName = "defaultIcon";
    public string gearSpriteName = "defaultGear";

    public bool availableInDemo;

    /// <summary>
    /// Maps a setKey to its display name; Default and any unknown key are returned unchanged.
    /// </summary>
    public string GetHumanSetName() {
        switch(setKey) {
            case "Initiate":
                return "Initiate's Garb";
            case "Coach":
                return "Coach's Attire";
            case "Monster":
                return "Monster Gear";
            case "Turtle":
                return "Turtle Gear";
            case "Skullcracker":
                return "The Skullcracker";
            case "Beast":
                return "Beastly Armor";
        }
        return setKey;
    }

    /// <summary>
    /// Starts from the enum name and renames four slots; Pants and Gloves keep their enum names.
    /// </summary>
    public string GetHumanTypeName() {
        string humanType = type.ToString();
        switch(type) {
            case OutfitItem.Type.Armor:
                humanType = "Chest";
                break;
            case OutfitItem.Type.Accessory:
                humanType = "Totem";
                break;
            case OutfitItem.Type.ArmBand:
                humanType = "Arm Bands";
                break;
            case OutfitItem.Type.Shoulders:
                humanType = "Shoulders";
                break;
        }
        return humanType;
    }

	/// <summary>
	/// Positive values get green and a plus, all others red; the value times 100 is formatted with
	/// "##". So 0.15 with suffix Attack gives "[00ff00]+15% Attack", and -0.1 gives "[ff0000]-10%
	/// Attack" because the number carries its own minus.
	/// </summary>
	private string FormatAttribute( float value, string suffix, bool percentage ) {
		string formatted = string.Empty;
		string positive = "[00ff00]";
		string negative = "[ff0000]";
		string pct = null;
        
		if( value > 0 ) {
			pct = positive + "+";
		} else {
			pct = negative;
		}

        if (percentage) {
            formatted = pct + (value * 100f).ToString("##") + "% " + suffix;
        } else {
            formatted = pct + (value * 100f).ToString("##") + " " + suffix;
        }
		
		return formatted;
		
	}

    /// <summary>
    /// Lists each nonzero bonus in a fixed order, joined with commas; with no bonuses it returns
    /// "No bonuses".
    /// </summary>
    public string GetHumanDescription() {
        ArrayList pieces = new ArrayList();
		
		if( attackBonus != 0 ) {
			pieces.Add ( FormatAttribute( attackBonus, "Attack", true ) );
		}
		if( defenseBonus != 0 ) {
			pieces.Add ( FormatAttribute( defenseBonus, "Defense", true ) );
		}
		if( accuracyBonus != 0 ) {
			pieces.Add ( FormatAttribute( accuracyBonus, "To Hit Chance", true ) );
		}
		if( healthBonus != 0 ) {
			pieces.Add ( FormatAttribute( healthBonus, "Health", true ) );
		}
		if( powerBonus != 0 ) {
			pieces.Add ( FormatAttribute( powerBonus, "Power", true ) );
		}
		if( speedBonus != 0 ) {
			pieces.Add ( FormatAttribute( speedBonus, "Speed", true ) );
		}
		if( coinBonus != 0 ) {
			pieces.Add ( FormatAttribute( coinBonus, "Coins", true ) );
		}
        if (blockBonus != 0) {
            pieces.Add(FormatAttribute(blockBonus, "Block", true));
        }

        if( pieces.Count == 0 ) {
            return "No bonuses";
        }

        return string.Join(", ", (string[])pieces.ToArray(typeof(string)));
    }

	/// <summary>
	/// Builds a one-line text of the name, id, slot and nonzero bonuses, printing the raw bonus
	/// values.
	/// </summary>
	public override string ToString () {
		string desc = name + " [" + id + "]: " + type.ToString() + ", Bonuses: ";
		List<string> pieces = new List<string>();
		
		if( accuracyBonus != 0 ) {
			pieces.Add ( accuracyBonus + "% ACC");
		}
		if( coinBonus != 0 ) {
			pieces.Add ( coinBonus + "% COINS");
		}
		if( attackBonus != 0 ) {
			pieces.Add ( attackBonus + "% ATK");
		}
		if( defenseBonus != 0 ) {
			pieces.Add ( defenseBonus + "% DEF");
		}
		if( speedBonus != 0 ) {
			pieces.Add ( speedBonus + "% SPD");
		}
		if( powerBonus != 0 ) {
			pieces.Add ( powerBonus + "% POW");
		}
		if( healthBonus != 0 ) {
			pieces.Add ( healthBonus + "% HP");
		}
		
		return desc + string.Join(", ", pieces.ToArray());
	}
}

/// <summary>
/// Catalogue asset with one item array per slot; each array must be assigned, since AllItems and
/// GetItemById read all of them.
/// </summary>
public class OutfitStoreItems : ScriptableObject {
	public OutfitItem[] accessories;
	public OutfitItem[] armBands;
	public OutfitItem[] armor;
	public OutfitItem[] pants;
	public OutfitItem[] gloves;
    public OutfitItem[] shoulders;

    public static string defaultAccessoryId = "ACC-0";
	public static string defaultArmBandId = "ARM-0";
	public static string defaultArmorId = "TOP-0";
	public static string defaultPantsId = "PNT-0";
	public static string defaultGlovesId = "GLV-0";
    public static string defaultShouldersId = "SHL-0";

    public OutfitItem[] AllItems() {
        List<OutfitItem> allItems = new List<OutfitItem>();

        allItems.AddRange(accessories);
        allItems.AddRange(armBands);
        allItems.AddRange( shoulders );
        allItems.AddRange(gloves);
        allItems.AddRange(pants);
        allItems.AddRange(armor);

        // All Default items come first; within one set the order is by display name: Arm Bands,
        // Chest, Gloves, Pants, Shoulders, Totem.
        allItems.Sort(new System.Comparison<OutfitItem>(OutfitStoreItems.CompareOutfitItem));

        return allItems.ToArray();
    }

    /// <summary>
    /// Unknown keys return 0 and so sort together with Default.
    /// </summary>
    public static int SetStringToOrder( string setKey ) {
        switch(setKey) {
            case "Default":
                return 0;
            case "Initiate":
                return 1;
            case "Coach":
                return 2;
            case "Monster":
                return 3;
            case "Turtle":
                return 4;
            case "Skullcracker":
                return 5;
            case "Beast":
                return 6;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Items in the same set compare by display type name; items in different sets compare by their
    /// order numbers. Two different unknown keys both map to 0 and compare equal.
    /// </summary>
    public static int CompareOutfitItem( OutfitItem a, OutfitItem b ) {
        if( a.setKey == b.setKey ) {
            return string.Compare(a.GetHumanTypeName(), b.GetHumanTypeName());
        }
        return SetStringToOrder(a.setKey).CompareTo( SetStringToOrder(b.setKey) );
    }

	/// <summary>
	/// Searches the arrays in declaration order and returns the first match, so an id repeated in
	/// two arrays resolves to the earlier one; returns null when nothing matches.
	/// </summary>
	public OutfitItem GetItemById( string id ) {
		foreach( var item in accessories ) {
			if( item.id == id ) {
				return item;
			}
		}
		
		foreach( var item in armBands ) {
			if( item.id == id ) {
				return item;
			}
		}
		
		foreach( var item in armor ) {
			if( item.id == id ) {
				return item;
			}
		}

        foreach (var item in pants) {
            if (item.id == id) {
                return item;
            }
        }

        foreach (var item in gloves) {
            if (item.id == id) {
                return item;
            }
        }

        foreach (var item in shoulders) {
            if (item.id == id) {
                return item;
            }
        }

        return null;
	}
}
