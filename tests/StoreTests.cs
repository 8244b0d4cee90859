/*
 * These tests open the store with a chosen coin balance, press buttons on StorePageHandler and
 * ShopHandler, and check coins, item counts, saved prefs and shown text. A successful
 * AnswerForTest call decides whether a paid pack or unlock is granted, and only then are coins or
 * unlocks added.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// The coins are set before the store opens so that the store shows this balance. The
	/// two-second wait covers the opening transition.
	/// </summary>
	static StorePageHandler OpenStore (int coins)
	{
		StaticVariables.CoinValue = coins;
		Menu ().OnButtonClick ("Store");
		Wait (2);
		return Find<StorePageHandler> ();
	}

	[Fact]
	public void PacksCostCoinsAndGiveThreeEach ()
	{
		StorePageHandler store = OpenStore (1000);
		store.OnButtonClick ("Consumables");
		Assert.Equal ("150", Shown ("GrenadeCost"));
		store.OnButtonClick ("grenade");
		store.OnButtonClick ("freeze");
		store.OnButtonClick ("health");
		// Grenade, freeze and health cost 150, 100 and 120, so 1000 − 370 = 630, and each count
		// goes from 3 to 6.
		Assert.Equal (1000 - 150 - 100 - 120, StaticVariables.CoinValue);
		Assert.Equal ("6", Shown ("GrenadeCount"));
		Assert.Equal (6, StaticVariables.FreezeCount);
		Assert.Equal (6, StaticVariables.HealthPackCount);
		Assert.Equal ("630", Shown ("Coins"));
	}

	[Fact]
	public void TooFewCoinsForAPackOpensTheShopAndChangesNothing ()
	{
		// With 100 coins the 150-coin grenade pack is refused: nothing changes, and the shop panel
		// opens in place of the consumables panel.
		StorePageHandler store = OpenStore (100);
		store.OnButtonClick ("Consumables");
		store.OnButtonClick ("grenade");
		Assert.Equal (100, StaticVariables.CoinValue);
		Assert.Equal (3, StaticVariables.GrenadeCount);
		Assert.True (store.obj_StoreParent.activeSelf);
		Assert.False (store.obj_ConsumablesParent.activeSelf);
	}

	[Fact]
	public void ArmourAndGlovesTiersAreBoughtEquippedAndSwapped ()
	{
		StorePageHandler store = OpenStore (2000);
		store.OnButtonClick ("Upgrades");
		Assert.Equal ("500", store.btn_UpgradesBuy.GetComponentInChildren<UnityEngine.UI.Text> ().text);
		// The first Buy takes tier 1 for 500 (2000 → 1500), and tier 2 then costs 1000 (1500 →
		// 500). The purchase string marks owned tiers by position, so it reads "1100".
		store.OnButtonClick ("BuyUpgrades");
		store.OnButtonClick ("2");
		Assert.Equal ("Increases Player Health by 100%", Shown ("ArmorDescription"));
		store.OnButtonClick ("BuyUpgrades");
		Assert.Equal (500, StaticVariables.CoinValue);
		Assert.Equal (2, StaticVariables.ArmorSelected);
		Assert.Equal ("100%", Shown ("SelectedArmor"));
		Assert.Equal ("1100", PlayerPrefs.GetString (StaticVariables.str_ArmorPurchased));

		// Picking a tier that is already owned shows Equip instead of Buy, and equipping it costs
		// nothing.
		store.OnButtonClick ("1");
		Assert.True (store.btn_UpgradesEquip.activeSelf);
		store.OnButtonClick ("EquipUpgrades");
		Assert.Equal (1, StaticVariables.ArmorSelected);
		Assert.Equal ("50%", Shown ("SelectedArmor"));

		store.OnButtonClick ("GlovesUpgrade");
		store.OnButtonClick ("3");
		// With 500 coins left, the tier-3 gloves are not bought: the coins stay at 500, no gloves
		// are selected and the shop panel opens.
		store.OnButtonClick ("BuyUpgrades");
		Assert.Equal (500, StaticVariables.CoinValue);
		Assert.Equal (0, StaticVariables.GlovesSelected);
		Assert.True (store.obj_StoreParent.activeSelf);
	}

	[Fact]
	public void ShopShowsPricesAndAnUnpaidPackGivesNothing ()
	{
		OpenStore (0);
		Assert.Equal (new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99", "$1.99", "$2.99", "$3.99" },
			new[] { Shown ("Pack1Price"), Shown ("Pack2Price"), Shown ("Pack3Price"), Shown ("Pack4Price"), Shown ("Pack5Price"), Shown ("UnlockLevelsPrice"), Shown ("UnlockGunsPrice"), Shown ("UnlockAllPrice") });
		ShopHandler shop = Find<ShopHandler> ();
		// While the service answers no, the billing requests are still sent, but no coins or level
		// unlocks are given.
		shop.onButtonClick ("Buy1");
		shop.onButtonClick ("all");
		Assert.Equal (0, StaticVariables.CoinValue);
		Assert.Equal (1, StaticVariables.LevelUnlockedState);
		Assert.Contains ("billing CoinPack1", PhoneServices.Requests);
		Assert.Contains ("billing UnlockAllLevels_Character", PhoneServices.Requests);
	}

	[Fact]
	public void PaidPacksAddCoinsAndUnlocksHideTheirButtons ()
	{
		OpenStore (0);
		PhoneServices.AnswerForTest (true);
		ShopHandler shop = Find<ShopHandler> ();
		// Once payment succeeds, pack 2 adds 2500 coins to an empty balance.
		shop.onButtonClick ("Buy2");
		Assert.Equal (2500, StaticVariables.CoinValue);
		Assert.Equal ("2500", Shown ("Coins"));

		shop.onButtonClick ("next");
		shop.onButtonClick ("guns");
		// All five gun flags are set. Shown returns null for a hidden price, so only the guns
		// button goes away, and unlock-all stays until levels are bought too.
		Assert.Equal ("11111", PlayerPrefs.GetString (StaticVariables.str_GunsUnlocked));
		Assert.Null (Shown ("UnlockGunsPrice"));
		Assert.Equal ("$3.99", Shown ("UnlockAllPrice"));
		shop.onButtonClick ("levels");
		Assert.Equal (15, StaticVariables.LevelUnlockedState);
		Assert.Null (Shown ("UnlockAllPrice"));
	}
}
