/*
 * Checks the gear store, the inventory and the achievements through the in-process host, with
 * saves made by MakeSave and store rows found by item id among the StoreTable children. Restart
 * clears PlayerInventory's cached instance, so the next access reads the inventory file again and
 * shows what was saved. GameCenterTests builds achievement managers by hand with Game Center as
 * their system. It checks that unlocks follow the player logged in through GameCenterManager.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J18, J19: the equipment store and the achievements.</summary>
public class StoreTests : HostTest
{
	static GameObject StoreItem(string id)
	{
		// First throws if no row has the id, so a missing item fails the test at this point.
		return GameObject.Find("StoreTable").transform.Cast<Transform>().Select(t => t.gameObject)
			.First(g => g.GetComponent<EquipmentItem>().item.id == id);
	}

	static void Restart()
	{
		typeof(PlayerInventory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void BuyingGearTakesTheMoneyEquipsItAndLastsUntilTheProfileIsReset()
	{
		MakeSave(1, 500);
		// The inventory file starts with RETIRED-1 as both the purchased and the equipped gloves,
		// so the store must open and sell with that entry present.
		FileIO.WriteHashtableToFile(FileIO.GetDocumentsPath() + PlayerInventory.inventoryFilename, new System.Collections.Hashtable { { "Purchased", "RETIRED-1" }, { "Gloves", "RETIRED-1" } });
		GameHost host = NewHost(GLO.characterLevel, "wait:0.1", "click:OpenStore");
		host.Step("click:" + StoreItem("GLV-1").name);
		Assert.Contains("storeItemName: Initiate Gloves", GameHost.Labels());
		host.Step("click:Buy");
		// Initiate Gloves costs 150 here: 500 - 150 = 350.
		Assert.Equal(350, PlayerProfile.money);
		Assert.Contains("myCoinsLabel: $350", GameHost.Labels());
		Assert.Contains("GLV-1", PlayerInventory.instance.purchasedGearIds);
		host.Step("click:EquipYes");
		Assert.Equal("GLV-1", PlayerInventory.instance.equippedGearIds["Gloves"]);
		Assert.Equal("[00ff00]+5%", GameObject.Find("attackStats").GetComponent<StatRow>().bonusLabel.text);
		Assert.Equal("GLV-1-Front", GameObject.Find("glovesSpriteFront").GetComponent<UISprite>().spriteName);
		host.Step("click:OpenInventory");
		host.Step("click:" + GameObject.Find("InventoryTable").GetComponentsInChildren<EquipmentItem>().First(i => i.item.id == "GLV-1").name);
		Assert.Contains("inventoryItemName: Initiate Gloves", GameHost.Labels());

		// Dropping the cached inventory and reloading profile 1 shows that the money and the
		// equipped gloves come back from disk.
		Restart();
		PlayerProfile.LoadProfile(1);
		Assert.Equal(350, PlayerProfile.money);
		Assert.Equal("GLV-1", PlayerInventory.instance.equippedGearIds["Gloves"]);

		host.Step("click:ResetProfile");
		Assert.Equal(GLO.splashLevel, host.Scene);
		// The reset deletes both the save file and the achievements file in the save folder, and
		// it puts the default gloves back on.
		Assert.False(File.Exists(Path.Combine(saveDir, "savegame_1.ht")));
		Assert.False(File.Exists(Path.Combine(saveDir, "achievements.ia")));
		Assert.Equal(OutfitStoreItems.defaultGlovesId, PlayerInventory.instance.equippedGearIds["Gloves"]);
	}

	[Fact]
	public void TheStoreIsShoppedByKeysAlone()
	{
		MakeSave(1, 500);
		GameHost host = NewHost(GLO.characterLevel, "wait:0.1");
		Assert.Contains("titleLabel: The Gear Shop", GameHost.Labels());
		// From the shop title, two returns and a right reach Initiate Armor. Then down, return,
		// right and return buy it for 150.
		foreach (string step in new[] { "key:return", "key:return", "key:right" }) host.Step(step);
		Assert.Contains("storeItemName: Initiate Armor", GameHost.Labels());
		foreach (string step in new[] { "key:down", "key:return", "key:right", "key:return" }) host.Step(step);
		Assert.Equal(350, PlayerProfile.money);
		Assert.Equal("Buy", UICamera.selectedObject.name);

		foreach (string step in new[] { "key:up", "key:right", "key:return" }) host.Step(step);
		// Right is pressed at most 12 times until the selected inventory row is TOP-1.
		Until(host, () => UICamera.selectedObject.GetComponent<EquipmentItem>().item.id == "TOP-1", 12, "key:right");
		Assert.Contains("inventoryItemName: Initiate Armor", GameHost.Labels());
		foreach (string step in new[] { "key:down", "key:return" }) host.Step(step);
		Assert.Equal("TOP-1", PlayerInventory.instance.equippedGearIds["Armor"]);
	}

	[Fact]
	public void TheStoreRefusesWhatCannotBePaidEquipsWhatIsOwnedAndLocksTheDemo()
	{
		MakeSave(1, 200);
		GameHost host = NewHost(GLO.characterLevel, "wait:0.1", "click:OpenStore");
		host.Step("click:" + StoreItem("GLV-3").name);
		host.Step("click:Buy");
		// GLV-3 cannot be bought with 200 coins, and no money is taken.
		Assert.Equal(200, PlayerProfile.money);
		Assert.DoesNotContain("GLV-3", PlayerInventory.instance.purchasedGearIds);

		host.Step("click:" + StoreItem("GLV-0").name);
		host.Step("click:Buy");
		// Buying GLV-0 takes no money either.
		Assert.Equal(200, PlayerProfile.money);

		// In the demo, buying PNT-2 shows the full-version overlay and charges nothing. The
		// finally block restores GAME_FULL for later tests.
		GLO.GAME_FULL = false;
		try
		{
			host.Step("click:" + StoreItem("PNT-2").name);
			host.Step("click:Buy");
			Assert.NotNull(GameObject.Find("FullVersionOverlay"));
			Assert.Equal(200, PlayerProfile.money);
		}
		finally
		{
			GLO.GAME_FULL = true;
		}
	}

	[Fact]
	public void AnUnlockedAchievementIsSavedShownOnceAndListed()
	{
		MakeSave(1, 0);
		GameHost host = NewHost(GLO.fightLevel, "wait:0.2");
		AchievementManager manager = (AchievementManager)UnityEngine.Object.FindObjectOfType(typeof(AchievementManager));
		manager.UnlockAchievement((int)Achievement.AgainAgain);
		host.Step("wait:0.2");
		Assert.Contains(GameHost.Labels(), l => l.Contains("ACHIEVEMENT UNLOCKED!") && l.Contains("Again! Again!"));
		// The unlock is written to achievements.ia at once, and the check looks for a number the
		// file must contain.
		Assert.Contains("491174", File.ReadAllText(Path.Combine(saveDir, "achievements.ia")));
		host.Step("wait:3");
		// The first toast is gone after the 3 second wait, so finding no toast afterwards means a
		// repeated unlock is not announced again.
		manager.UnlockAchievement((int)Achievement.AgainAgain);
		host.Step("wait:0.2");
		Assert.DoesNotContain(GameHost.Labels(), l => l.Contains("ACHIEVEMENT UNLOCKED!"));

		host = NewHost(GLO.achievementsLevel, "wait:0.2");
		// The list shows the achievement's own sprite when it is unlocked and Questionmark when it
		// is still locked.
		Assert.Equal("AgainAgain", GameObject.Find("003_AgainAgain").GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("Questionmark", GameObject.Find("001_TrainHard").GetComponentInChildren<UISprite>().spriteName);
		host.Step("click:003_AgainAgain");
		Assert.Contains("featureName: Again! Again!", GameHost.Labels());
		Assert.Contains("featureDescription: Win a rematch.", GameHost.Labels());
		host.Step("click:Back");
		Assert.Equal(GLO.mainMenuLevel, host.Scene);
	}
}

/// <summary>J19: the Game Center mirror, with a player logged in by the test itself.</summary>
public class GameCenterTests : HostTest
{
	/// <summary>A scene's AchievementManager on Game Center, started, with its local file for the player gone.</summary>
	static AchievementManager Manager(string player)
	{
		// Each call makes a new host, the two Game Center objects and an achievements scene, and
		// deletes the player's local file. It then runs two frames so the components start before
		// the manager is returned.
		new GameHost();
		new GameObject("GameCenterManager", typeof(GameCenterManager));
		new GameObject("GameCenterIntegration", typeof(GameCenterIntegration));
		AchievementManager manager = Scenes.Achievements(null);
		manager.achievementSystem = AchievementManager.AchievementSystem.GameCenter;
		File.Delete(Path.Combine(saveDir, manager.GetFilenameForPlayerId(player)));
		EngineLoop.Frame();
		EngineLoop.Frame();
		return manager;
	}

	[Fact]
	public void UnlocksAreMirroredToGameCenterOnlyForALoggedInPlayer()
	{
		// BoxingDebut is unlocked before anyone logs in.
		Manager("").UnlockAchievement((int)Achievement.BoxingDebut);
		GameCenterManager.LogIn("player-7");
		try
		{
			Manager("player-7").UnlockAchievement((int)Achievement.ProLeague);
			AchievementManager elsewhere = Manager("player-7");
			// Manager deletes the player's local file first, so ProLeague seen here was restored
			// for the logged-in player. BoxingDebut, unlocked before login, is absent, and the
			// file has been written again.
			Assert.True(elsewhere.IsAchievementUnlocked((int)Achievement.ProLeague));
			Assert.False(elsewhere.IsAchievementUnlocked((int)Achievement.BoxingDebut));
			Assert.True(File.Exists(Path.Combine(saveDir, elsewhere.GetFilenameForPlayerId("player-7"))));
		}
		finally
		{
			// Logging out in finally keeps this login from reaching later tests.
			GameCenterManager.LogOut();
		}
	}
}
