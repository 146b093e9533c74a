using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The gear the player owns and wears, kept in playerinventory.ht: one line per slot with the
/// worn item id, and a "Purchased" line with the owned ids. A slot with nothing bought wears its
/// default item (OutfitStoreItems.default*Id).
/// </summary>
public class PlayerInventory
{
	public static string inventoryFilename = "playerinventory.ht";

	/// <summary>
	/// Keyed by OutfitItem.Type name; every slot has an entry.
	/// </summary>
	public Dictionary<string, string> equippedGearIds = new Dictionary<string, string>();
	public List<string> purchasedGearIds = new List<string>();

	private static PlayerInventory _instance = null;
	public static PlayerInventory instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PlayerInventory();
				_instance.Load();
			}
			return _instance;
		}
	}

	private static string FilePath
	{
		get { return FileIO.GetDocumentsPath() + inventoryFilename; }
	}

	private void SetDefaults()
	{
		equippedGearIds.Clear();
		equippedGearIds[OutfitItem.Type.Accessory.ToString()] = OutfitStoreItems.defaultAccessoryId;
		equippedGearIds[OutfitItem.Type.ArmBand.ToString()] = OutfitStoreItems.defaultArmBandId;
		equippedGearIds[OutfitItem.Type.Armor.ToString()] = OutfitStoreItems.defaultArmorId;
		equippedGearIds[OutfitItem.Type.Pants.ToString()] = OutfitStoreItems.defaultPantsId;
		equippedGearIds[OutfitItem.Type.Gloves.ToString()] = OutfitStoreItems.defaultGlovesId;
		equippedGearIds[OutfitItem.Type.Shoulders.ToString()] = OutfitStoreItems.defaultShouldersId;
		purchasedGearIds = new List<string>(equippedGearIds.Values);
	}

	private void Load()
	{
		SetDefaults();
		Hashtable saved = FileIO.FileExists(FilePath) ? FileIO.ReadFileToHashtable(FilePath) : new Hashtable();
		foreach (string slot in new List<string>(equippedGearIds.Keys))
		{
			if (saved.ContainsKey(slot))
				equippedGearIds[slot] = (string)saved[slot];
		}
		if (saved.ContainsKey("Purchased"))
		{
			foreach (string id in ((string)saved["Purchased"]).Split(','))
			{
				if (id != string.Empty && !purchasedGearIds.Contains(id))
					purchasedGearIds.Add(id);
			}
		}
	}

	private void Save()
	{
		Hashtable data = new Hashtable();
		foreach (KeyValuePair<string, string> entry in equippedGearIds)
			data[entry.Key] = entry.Value;
		data["Purchased"] = string.Join(",", purchasedGearIds.ToArray());
		FileIO.WriteHashtableToFile(FilePath, data);
	}

	public bool PlayerHasGear(OutfitItem item)
	{
		return purchasedGearIds.Contains(item.id);
	}

	public bool PlayerEquippedGear(OutfitItem item)
	{
		string id;
		return equippedGearIds.TryGetValue(item.type.ToString(), out id) && id == item.id;
	}

	public void AddGear(OutfitItem item)
	{
		if (!purchasedGearIds.Contains(item.id))
			purchasedGearIds.Add(item.id);
		Save();
	}

	public void EquipGear(OutfitItem item)
	{
		equippedGearIds[item.type.ToString()] = item.id;
		Save();
	}

	/// <summary>
	/// Back to the default gear only, and the file removed.
	/// </summary>
	public void Reset()
	{
		SetDefaults();
		FileIO.DeleteFile(FilePath);
	}
}
