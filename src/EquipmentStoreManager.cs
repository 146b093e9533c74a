/*
 * Runs the equipment screen: at start it loads the player profile, builds one clickable entry per
 * owned item in the inventory table and one per catalogue item in the store table, and fills the
 * stat rows and the career stats text. Selecting an entry stores it in selectedObject and
 * selectedItem, and the equip, buy and move actions act on that stored selection, so a selection
 * must come before any of them. Filters hide entries by set and type and then re-lay out the
 * table. Buying deducts money, saves the profile and registers the item with PlayerInventory, and
 * equipping updates the stat rows, the comparison text and the character outfit.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentStoreManager : MonoBehaviour {
    public OutfitStoreItems items;
    public StatRow attackStats;
    public StatRow defenseStats;
    public StatRow speedStats;
    public StatRow healthStats;
    public StatRow powerStats;
    public StatRow blockStats;
    public GameObject whiteFlash;

    public GameObject characterPanels;
    public GameObject upgradeScreen;
    public GameObject inventoryPanels;
    public GameObject equipPurchasePanel;
    public GameObject storePanels;
	public GameObject inventoryEquipButton;
    public GameObject storeBuyButton;
    public GameObject itemPrefab;
    public GameObject inventoryTable;
    public GameObject storeTable;
    public GameObject equipYesButton;
	
    public EquippedInventoryPanel equippedInventoryPanel;

    public Animation inventoryItemTitleAnim;
    public Animation storeItemTitleAnim;
    public AudioClip inventoryItemSelected;
    public AudioClip storeItemSelected;
    public AudioClip purchaseItemSound;
    public AudioClip cannotAffordSound;

    public UILabel inventoryItemName;
    public UILabel inventoryItemBonuses;
    public UILabel inventoryCurrentItemName;
    public UILabel inventoryCurrentItemBonuses;
    public UILabel storeItemName;
    public UILabel storeItemBonuses;
    public UILabel storeCurrentItemName;
    public UILabel storeCurrentItemBonuses;
    public UILabel storeItemCostLabel;
    public UILabel equippedItemsLabel;
    public UILabel statModifiersLabel;
    public UILabel inventorySelectionType;
    public UILabel storeSelectionType;
    public UILabel careerStatsLabel;

    public GameObject statsToggleButton;
    public GameObject characteristicsPanel;
    public GameObject statsPanel;

    public CharacterOutfitter outfitter;

    /// <summary>
    /// The last entry chosen in either table and its item; whichever Selected method ran last
    /// overwrites both, so inventory and store share one selection.
    /// </summary>
    private OutfitItem selectedItem;
	/// <summary>
	/// Width and height given to each built entry's BoxCollider; its depth is set to 0.
	/// </summary>
	public Vector2 itemSize = new Vector2(400f, 300f);

    private GameObject selectedObject;

    /// <summary>
    /// Entries built for each table, kept so the filters and the icon refresh can walk them.
    /// </summary>
    private List<GameObject> inventoryItems = new List<GameObject>();
    private List<GameObject> storeItems = new List<GameObject>();

    public GameObject storeFilterOptionObject;
    public GameObject inventoryFilterOptionObject;

    /// <summary>
    /// Current filter labels; these defaults match no case in FilterCollection, which means no
    /// filtering.
    /// </summary>
    private string inventoryTypeFilter = "All Types";
    private string inventorySetFilter = "All Sets";
    private string storeTypeFilter = "All Types";
    private string storeSetFilter = "All Sets";
	public GameObject fullVersionOverlay;
	
    public Stats stats;
    public UILabel myCoinsLabel;

    void LoadInventory() {
        // The panel is on while entries are built and switched off again at the end, so it starts
        // hidden.
        NGUITools.SetActive(inventoryPanels, true);

        // Builds one entry per purchased id. GetItemById returns null for an id no longer in the
        // catalogue, and that id is skipped.
        foreach( string itemId in PlayerInventory.instance.purchasedGearIds ) {
			OutfitItem item = items.GetItemById(itemId);
			if (item == null)
				continue;

            GameObject newItem = NGUITools.AddChild(inventoryTable, itemPrefab);
            // Named by the id alone; that name appears in the ownership warning in
            // EquipSelectedObject.
            newItem.name = itemId;

            var background = newItem.transform.Find("Background");
            var backgroundSprite = background.GetComponent<UISprite>();
            backgroundSprite.spriteName = item.iconSpriteName;
            backgroundSprite.MakePixelPerfect();

            newItem.GetComponent<BoxCollider>().size = new Vector3(itemSize.x, itemSize.y, 0f);

            newItem.transform.position += new Vector3(0f, 0f, 0f);

            newItem.GetComponent<EquipmentItem>().item = item;
            newItem.GetComponent<EquipmentItem>().displayContext = EquipmentItem.Context.Inventory;

            inventoryItems.Add( newItem );
            // Clicking the entry sends CenterOnObject to the nearest centering component above it
            // in the hierarchy.
            newItem.GetComponent<UIButtonMessage>().target = NGUITools.FindInParents<UIControllableCenterOnChild>(newItem).gameObject;
            newItem.GetComponent<UIButtonMessage>().functionName = "CenterOnObject";
        }

        // Marks the entries that are currently equipped before the panel is hidden.
        RefreshEquipIcons();
        NGUITools.SetActive(inventoryPanels, false);
    }

    void LoadStore() {
        NGUITools.SetActive(storePanels, true);

        int i = 0;
        foreach (OutfitItem item in items.AllItems()) {
            GameObject newItem = NGUITools.AddChild(storeTable, itemPrefab);
            // A zero-padded index prefix keeps the names in AllItems order when compared as text:
            // "009" sorts before "010", whereas "9" would sort after "10".
            newItem.name = i.ToString("D3") + item.id;
            i++;

            var background = newItem.transform.Find("Background");
            var backgroundSprite = background.GetComponent<UISprite>();
            backgroundSprite.spriteName = item.iconSpriteName;
            backgroundSprite.MakePixelPerfect();

            newItem.GetComponent<BoxCollider>().size = new Vector3(itemSize.x, itemSize.y, 0f);

            // Store entries never show the equipped mark; purchased is read from PlayerInventory
            // at build time and then set by BuySelectedObject and MoveSelectedObjectToInventory.
            newItem.GetComponent<EquipmentItem>().equippedSprite.enabled = false;
            newItem.GetComponent<EquipmentItem>().item = item;
            newItem.GetComponent<EquipmentItem>().displayContext = EquipmentItem.Context.Store;
            newItem.GetComponent<EquipmentItem>().purchased = PlayerInventory.instance.PlayerHasGear(item);
            newItem.GetComponent<UIButtonMessage>().target = NGUITools.FindInParents<UIControllableCenterOnChild>(newItem).gameObject;
            newItem.GetComponent<UIButtonMessage>().functionName = "CenterOnObject";

            storeItems.Add(newItem);
        }

        // Lays out the grid and recenters once, after all entries exist.
        storeTable.GetComponent<UIGrid>().Reposition();
        storeTable.GetComponent<UIControllableCenterOnChild>().Recenter();

        NGUITools.SetActive(storePanels, false);
    }

    /// <summary>
    /// Each filter handler stores the chosen label and reapplies the filter for its own table.
    /// </summary>
    void OnInventorySetFilter( string val ) {
        inventorySetFilter = val;
        FilterInventory();
    }

    void OnInventoryTypeFilter( string val ) {
        inventoryTypeFilter = val;
        FilterInventory();
    }

    void OnStoreSetFilter( string val ) {
        storeSetFilter = val;
        FilterStore();
    }

    void OnStoreTypeFilter( string val ) {
        storeTypeFilter = val;
        FilterStore();
    }

    void FilterInventory() {
        FilterCollection(inventoryItems, inventoryTable, inventoryTypeFilter, inventorySetFilter, false);
    }

    void FilterStore() {
        FilterCollection(storeItems, storeTable, storeTypeFilter, storeSetFilter, true);
    }

    /// <summary>
    /// Hides each entry that fails any test and shows the rest, then re-lays out and recenters the
    /// table.
    /// </summary>
    void FilterCollection(List<GameObject> list, GameObject table, string typeFilter, string setFilter, bool hideDefaults = false) {
        string setKey = null;
        OutfitItem.Type type = OutfitItem.Type.All;
        // Maps a set label back to its setKey, the reverse of OutfitItem.GetHumanSetName; a label
        // with no case, such as "All Sets", leaves setKey null and turns off set filtering.
        switch (setFilter) {
            case "Default":
                setKey = "Default";
                break;
            case "Initiate's Garb":
                setKey = "Initiate";
                break;
            case "Coach's Attire":
                setKey = "Coach";
                break;
            case "Monster Gear":
                setKey = "Monster";
                break;
            case "Turtle Gear":
                setKey = "Turtle";
                break;
            case "The Skullcracker":
                setKey = "Skullcracker";
                break;
            case "Beastly Armor":
                setKey = "Beast";
                break;
        }
        // Maps a type label to OutfitItem.Type; an unmatched label such as "All Types" leaves
        // Type.All, which turns off the type test.
        switch (typeFilter) {
            case "Totems":
                type = OutfitItem.Type.Accessory;
                break;
            case "Shoulders":
                type = OutfitItem.Type.Shoulders;                
                break;
            case "Arm Bands":
                type = OutfitItem.Type.ArmBand;
                break;
            case "Chest":
                type = OutfitItem.Type.Armor;
                break;
            case "Pants":
                type = OutfitItem.Type.Pants;
                break;
            case "Gloves":
                type = OutfitItem.Type.Gloves;
                break;
        }
        foreach(GameObject obj in list) {
            // This test runs first, so with hideDefaults set even the "Default" set filter shows
            // nothing: in the store every Default item stays hidden.
            if( hideDefaults && obj.GetComponent<EquipmentItem>().item.setKey == "Default") {
                NGUITools.SetActive(obj, false);
                continue;
            }
            if (setKey != null && obj.GetComponent<EquipmentItem>().item.setKey != setKey ) {
                NGUITools.SetActive(obj, false);
                continue;
            }
            if (type != OutfitItem.Type.All && obj.GetComponent<EquipmentItem>().item.type != type) {
                NGUITools.SetActive(obj, false);
                continue;
            }
            NGUITools.SetActive(obj, true);
        }
        table.GetComponent<UIGrid>().Reposition();
        table.GetComponent<UIControllableCenterOnChild>().Recenter();
    }

    /// <summary>
    /// Fills the inventory detail text for the chosen entry and records it as the shared selection.
    /// </summary>
    void SelectedInventoryObject( GameObject obj ) {
		if( obj == null ) {
			Debug.LogWarning("preview object is null!");
			return;
		}

        selectedObject = obj;

        selectedItem = obj.GetComponent<EquipmentItem>().item;
		
		if( selectedItem == null ) {
			Debug.LogWarning("Item not findable by id!");
		}
		
        inventoryItemName.text = selectedItem.name;
        inventoryItemBonuses.text = selectedItem.GetHumanDescription();

        if (inventoryItemBonuses.text == string.Empty) {
            inventoryItemBonuses.text = "[888888]Default";
        }

        // The equip button is offered only for an item that is not already equipped.
        if( PlayerInventory.instance.PlayerEquippedGear(selectedItem) ) {
            NGUITools.SetActive( inventoryEquipButton, false );
        } else {
            NGUITools.SetActive( inventoryEquipButton, true );
        }

        inventoryItemTitleAnim.Play();

		RefreshEquipIcons();
        selectedObject = obj;

        inventorySelectionType.text = selectedItem.GetHumanTypeName();

        UpdateComparisonPanel();

		// No select sound while Time.frameCount is 0, 1 or 2.
		if( Time.frameCount > 2 ) {
			NGUITools.PlaySound( inventoryItemSelected );
		}
    }

    /// <summary>
    /// Store counterpart of SelectedInventoryObject; the buy button reads EQUIP for an entry
    /// already marked purchased and BUY otherwise.
    /// </summary>
    void SelectedStoreObject(GameObject obj) {
        if (obj == null) {
            Debug.LogWarning("preview object is null!");
            return;
        }

        selectedObject = obj;

        selectedItem = obj.GetComponent<EquipmentItem>().item;

        if (selectedItem == null) {
            Debug.LogWarning("Item not findable by id!");
        }

        storeItemName.text = selectedItem.name;
        storeItemBonuses.text = selectedItem.GetHumanDescription();

        if (storeItemBonuses.text == string.Empty) {
            storeItemBonuses.text = "[888888]Default";
        }

        if (obj.GetComponent<EquipmentItem>().purchased) {
            storeItemCostLabel.text = "PURCHASED";
            NGUITools.SetActive(storeBuyButton, true);
            storeBuyButton.GetComponentInChildren<UILabel>().text = "EQUIP";
        } else {
            NGUITools.SetActive(storeBuyButton, true);
            storeBuyButton.GetComponentInChildren<UILabel>().text = "BUY";

            if (PlayerProfile.money >= selectedItem.cost) {
                // N0 adds group separators and no decimals, so a cost of 1500 shows as "$1,500"
                // under an English culture.
                storeItemCostLabel.text = "$" + string.Format("{0:N0}", selectedItem.cost);
            } else {
                storeItemCostLabel.text = "$" + string.Format("{0:N0}", selectedItem.cost);
            }
        }

        storeItemTitleAnim.Play();
        selectedObject = obj;

        // Shows set and type together: setKey "Monster" with type Armor gives "Monster Gear -
        // Chest".
        storeSelectionType.text = selectedItem.GetHumanSetName()+ " - " + selectedItem.GetHumanTypeName();

        UpdateComparisonPanel();

        if (Time.frameCount > 2) {
            NGUITools.PlaySound(storeItemSelected);
        }
    }

    /// <summary>
    /// Syncs each inventory entry's equipped flag and mark with PlayerInventory; store entries are
    /// not touched.
    /// </summary>
    void RefreshEquipIcons() {
        foreach (GameObject obj in inventoryItems) {
            EquipmentItem equipmentItem = obj.GetComponent<EquipmentItem>();
            if (PlayerInventory.instance.PlayerEquippedGear( equipmentItem.item )) {
				equipmentItem.equippedSprite.enabled = true;
				equipmentItem.equipped = true;
			}
			else {
				equipmentItem.equippedSprite.enabled = false;
				equipmentItem.equipped = false;
			}
        }
    }

    void RefreshPurchasedIcons() {
        foreach( GameObject obj in inventoryItems) {
            EquipmentItem equipmentItem = obj.GetComponent<EquipmentItem>();
            if( equipmentItem.purchased ) {
                continue;
            }
        }
    }

    /// <summary>
    /// Requires the selected item to be owned. UpdateComparisonPanel reads PlayerInventory's
    /// equipped ids, so it must run after EquipGear.
    /// </summary>
    void EquipSelectedObject() {
        if (!PlayerInventory.instance.PlayerHasGear(selectedItem)) {
            Debug.LogWarning("Can't equip item that isn't owned!" + selectedObject.name);
            return;
        }

		PlayerInventory.instance.EquipGear(selectedItem);
		
        RefreshEquipIcons();
        UpdateCharacterInfo();
        UpdateComparisonPanel();
        // Flashes the slot of the item's type on the character.
        outfitter.FlashItem(selectedItem.type);
    }

    void FlashDone() { NGUITools.SetActive(whiteFlash, false); }

    void DontEquipSelectedObject() {
    }

    void MoveSelectedObjectToInventory() {
        Debug.Log("Moving " + selectedObject.name + " over to inventory.", this);
		
		// Instantiates a copy of the selected store entry under the inventory table, then points
		// its drag panel and click target at the inventory's own.
		GameObject newObject = NGUITools.AddChild(inventoryTable, selectedObject);
        newObject.GetComponent<EquipmentItem>().displayContext = EquipmentItem.Context.Inventory;
        newObject.GetComponent<UIDragPanelContents>().draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(inventoryTable);
        newObject.GetComponent<UIButtonMessage>().target = NGUITools.FindInParents<UIControllableCenterOnChild>(newObject).gameObject;
		
		inventoryItems.Add(newObject);
		
		// The table is enabled only for the Reposition call and disabled again, leaving the
		// inventory hidden.
		NGUITools.SetActive(inventoryTable, true);
		inventoryTable.GetComponent<UIGrid>().Reposition();
		NGUITools.SetActive(inventoryTable, false);
		
		NGUITools.SetActive(inventoryEquipButton, false);
        // Marks the store entry, not the copy, as purchased.
        selectedObject.GetComponent<EquipmentItem>().purchased = true;
    }

    void CheckForSoldOut() {
        // Counts children, not visible ones, so entries hidden by filters still stop this from
        // firing; it fires only when the table has no children at all.
        if (storeTable.transform.childCount == 0) {
            storeSelectionType.text = "Sold Out!";
            storeItemName.text = "All available items purchased.";
            storeItemBonuses.text = string.Empty;
        }
    }

    void UpdateComparisonPanel() {
        // Does nothing until an item has been selected. Writes both the inventory and the store
        // comparison labels, so either panel is current.
        if (selectedItem != null) {
			// Looks up the equipped item for the selected item's slot, keyed by the Type enum name
			// such as "Armor". Every slot shown must therefore have an entry in equippedGearIds; an
			// id no longer in the catalogue leaves the comparison as it was.
			OutfitItem equippedItem = items.GetItemById( PlayerInventory.instance.equippedGearIds[selectedItem.type.ToString()] );
			if (equippedItem == null)
				return;
			
            // Ids are compared, so selecting the equipped item shows "Currently Equipped" with no
            // bonus text.
            if (equippedItem.id == selectedItem.id) {
                inventoryCurrentItemName.text = "Currently Equipped";
                inventoryCurrentItemBonuses.text = string.Empty;

                storeCurrentItemName.text = "Currently Equipped";
                storeCurrentItemBonuses.text = string.Empty;
            } else {
                storeCurrentItemName.text = "Using: " + equippedItem.name;
                inventoryCurrentItemName.text = "Using: " + equippedItem.name;

                var bonuses = equippedItem.GetHumanDescription();

                storeCurrentItemBonuses.text = bonuses;
                inventoryCurrentItemBonuses.text = bonuses;
            }
        }
    }

    /// <summary>
    /// Handles both buying and equipping from the store, checked in this order: the demo gate, then
    /// affordability for unowned items, then equip if the entry is already purchased.
    /// </summary>
    void BuySelectedObject() {
		// In a build that is not full, an item not marked for the demo opens the full-version
		// overlay, even when it is already owned.
		if( !GLO.GAME_FULL && !selectedItem.availableInDemo ) {
			NGUITools.SetActive( fullVersionOverlay, true );
			return;
		}
        // Money equal to the cost is enough: money 1500 and cost 1500 passes and leaves 0.
        if (!PlayerInventory.instance.PlayerHasGear(selectedItem) && PlayerProfile.money < selectedItem.cost) {
            Debug.Log("Can't afford item " + selectedItem.name);
            NGUITools.PlaySound(cannotAffordSound);
            return;
        }

        if (selectedObject.GetComponent<EquipmentItem>().purchased) {
            EquipSelectedObject();
            return;
        }

        storeBuyButton.GetComponentInChildren<UILabel>().text = "EQUIP";
        selectedObject.GetComponent<EquipmentItem>().purchased = true;

        // Money is deducted and the profile saved before AddGear registers the item.
        PlayerProfile.money -= selectedItem.cost;
        PlayerProfile.SaveActiveProfile();

        NGUITools.PlaySound(purchaseItemSound);
		
        PlayerInventory.instance.AddGear( selectedItem );

        UpdateMyCoins();

        // Opens the equip prompt with UI focus on its yes button.
        NGUITools.SetActive(equipPurchasePanel, true);
        UICamera.selectedObject = equipYesButton;

        storeItemCostLabel.text = "PURCHASED";
		
		AnalyticsWrapper.instance.RecordEvent( "PurchasedItem", selectedItem.gearSpriteName, selectedItem.cost );
    }

    /// <summary>
    /// Fills the six stat rows from skill levels plus the outfit's total modifiers; the modifier
    /// dictionary must hold every key read below, or the lookup throws.
    /// </summary>
    public void UpdateCharacterInfo() {
        Dictionary<OutfitItem.Modifier, float> bonuses = outfitter.GetTotalModifiers();

        // Strength and Speed skill values are scaled by 100 for display; Defense, Health and
        // Energy are passed unchanged.
        attackStats.UpdateRow( SkillData.instance.GetValue(SkillData.SkillType.Strength, PlayerProfile.strengthLevel)*100f, bonuses[OutfitItem.Modifier.Attack], false, false );
		defenseStats.UpdateRow( SkillData.instance.GetValue(SkillData.SkillType.Defense, PlayerProfile.defenseLevel), bonuses[OutfitItem.Modifier.Defense], true, true );
		speedStats.UpdateRow( SkillData.instance.GetValue(SkillData.SkillType.Speed, PlayerProfile.speedLevel)*100f, bonuses[OutfitItem.Modifier.Speed], false, false );
		healthStats.UpdateRow( SkillData.instance.GetValue(SkillData.SkillType.Health, PlayerProfile.healthLevel), bonuses[OutfitItem.Modifier.Health], false, false );
		powerStats.UpdateRow( SkillData.instance.GetValue(SkillData.SkillType.Energy, PlayerProfile.energyLevel), bonuses[OutfitItem.Modifier.Power], false, false );
		// Block is shown as one minus the skill value, so 0.25 becomes 0.75.
		blockStats.UpdateRow( (1f-SkillData.instance.GetValue(SkillData.SkillType.BlockDefense, PlayerProfile.blockDefenseLevel)), bonuses[OutfitItem.Modifier.Block], true, true );

		equippedInventoryPanel.Refresh();

        outfitter.UpdateOutfit();
    }

    void UpdateMyCoins() {
        myCoinsLabel.text = "$" + string.Format("{0:N0}", PlayerProfile.money);
    }
	
	/// <summary>
	/// Unity calls Awake before Start, so profile 1 is loaded before Start reads money and skill
	/// levels.
	/// </summary>
	void Awake() {
        PlayerProfile.LoadProfile(1);
	}

    /// <summary>
    /// Coins and stat rows are filled first, then the two tables are built; LoadStats runs last and
    /// leaves the characteristics panel showing.
    /// </summary>
    void Start() {
        UpdateMyCoins();
        UpdateCharacterInfo();

        outfitter.masked = false;
        LoadInventory();
        LoadStore();

        NGUITools.SetActive(characterPanels, true);
        NGUITools.SetActive(upgradeScreen, false);

        LoadStats();
    }

    /// <summary>
    /// Swaps which of the two panels is active, judging by whether the characteristics panel is
    /// active.
    /// </summary>
    void StatsTogglePressed( GameObject go ) {
        if( characteristicsPanel.activeInHierarchy ) {
            NGUITools.SetActive(statsPanel, true);
            NGUITools.SetActive(characteristicsPanel, false);
        } else {
            NGUITools.SetActive(characteristicsPanel, true);
            NGUITools.SetActive(statsPanel, false);
        }
    }

    /// <summary>
    /// Moves UI selection to the store filter option.
    /// </summary>
    void PrevStoreLimitReached() {
        UICamera.selectedObject = storeFilterOptionObject;
    }

    void PrevInventoryLimitReached() {
        UICamera.selectedObject = inventoryFilterOptionObject;
    }

    /// <summary>
    /// Formats an integer with no group separators: 12345 gives "12345", unlike the N0 coin format.
    /// </summary>
    string F( int number ) {
        return string.Format("{0:D}", number);
    }

    /// <summary>
    /// Reloads profile 1 and its stats, then builds the career text with NGUI color tags: gray
    /// labels, white values.
    /// </summary>
    void LoadStats() {
        PlayerProfile.LoadProfile(1);
        stats.LoadStats(1);

        string label = "Career Stats";
        // Playthrough suffix: 0 adds nothing, 1 gives "(NG+)", 3 gives "(NG3+)".
        if( PlayerProfile.playthroughs >= 2 ) {
            label += " (NG" + PlayerProfile.playthroughs + "+)";
        } else if( PlayerProfile.playthroughs == 1 ) {
            label += " (NG+)";
        }

        label += "\n[606060]W/L:[FFFFFF] " + stats.GetCareerStat( Stats.RECORD_WINS_KO ) + "/" + stats.GetCareerStat(Stats.RECORD_LOSSES_KO) + "\n";

        var jabsHit = stats.GetCareerStat( Stats.JABS_HIT );
        var jabsThrown = stats.GetCareerStat(Stats.JABS_THROWN);
        float percent = 0;
        // A thrown count of zero leaves 0% instead of dividing by zero; 45 hit of 60 thrown gives
        // 0.75, shown as "75%".
        if( jabsThrown != 0 ) {
            percent = (1.0f * jabsHit / jabsThrown);
        }
        label += "[606060]Jabs:[FFFFFF] " + F(jabsHit) + " hit / " + F(jabsThrown) + " thrown, " + string.Format("{0:0}%", 100 * percent) + "\n";

        var hooksHit = stats.GetCareerStat( Stats.HOOKS_HIT );
        var hooksThrown = stats.GetCareerStat(Stats.HOOKS_THROWN);
        percent = 0;
        if (hooksThrown != 0) {
            percent = (1.0f * hooksHit / hooksThrown);
        }
        label += "[606060]Hooks:[FFFFFF] " + F(hooksHit) + " hit / " + F(hooksThrown) + " thrown, " + string.Format("{0:0}%", 100 * percent) + "\n";

        var uppercutsHit = stats.GetCareerStat( Stats.UPPERCUTS_HIT );
        var uppercutsThrown = stats.GetCareerStat(Stats.UPPERCUTS_THROWN);
        percent = 0;
        if (uppercutsThrown != 0) {
            percent = (1.0f * uppercutsHit / uppercutsThrown);
        }
        label += "[606060]Uppercuts:[FFFFFF] " + F(uppercutsHit) + " hit / " + F(uppercutsThrown) + " thrown, " + string.Format("{0:0}%", 100 * percent) + "\n";

        // The % format multiplies by 100, so 0.6234 shows as "62.34%".
        label += "[606060]Overall Accuracy:[FFFFFF] " + string.Format("{0:0.00%}", stats.GetComputedStat( Stats.CAREER_ACCURACY) ) + "\n\n";

        // Each title appears once currentMatch is past that league's final match; the header is
        // written only with the first title.
        if( PlayerProfile.currentMatch > GLO.BUSH_LEAGUE_FINAL ) {
            label += "[606060]Titles Held:[FFFFFF]\n";
            label += " Bush League Champ\n";
        }
        if( PlayerProfile.currentMatch > GLO.PRO_LEAGUE_FINAL ) {
            label += "Pro League Champ\n";
        }
        if( PlayerProfile.currentMatch > GLO.ULTRA_LEAGUE_FINAL ) {
            label += "Ultra League Champ";
        }

        careerStatsLabel.text = label;

        NGUITools.SetActive(characteristicsPanel, true);
        NGUITools.SetActive(statsPanel, false);
    }

    /// <summary>
    /// Recenters, then reapplies the current filter, which also repositions the grid.
    /// </summary>
    void OnOpenStore() {
        storeTable.GetComponent<UIControllableCenterOnChild>().Recenter();
        FilterStore();
    }

    void OnOpenInventory() {
        inventoryTable.GetComponent<UIControllableCenterOnChild>().Recenter();
        FilterInventory();
    }

    void Update() {
    }
}
