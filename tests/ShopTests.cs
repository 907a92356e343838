/*
 * Drives the shop and reward UI through the test host: buy dialogs paid in game currency, in-app
 * purchase dialogs, the chest popup, loot conversion and events on the server clock. Most tests
 * start the game through StartUp and build the menus with BuildMenus, then press dialog buttons by
 * invoking onClick, and check both the UI text and the amounts in the saved player data read by
 * Saved. The constructor and Dispose release the profile singleton and reset the engine. The
 * culture is pinned to invariant so grouped numbers read the same on any machine; Dispose restores
 * it, video ads and the server clock offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using OnlineService;
using Secure;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ShopTests : IDisposable
{
	readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// Captured so Dispose can put back the culture the run started with.
	/// </summary>
	readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;
	readonly string folder = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));

	public ShopTests()
	{
		EngineHost.Reset();
		PlayerProfile.Release();
		Application.persistentDataPath = folder;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	public void Dispose()
	{
		TKProfileService.enableVideoAds = true;
		Server.TimeOffset = TimeSpan.Zero;
		CultureInfo.CurrentCulture = previousCulture;
		PlayerProfile.Release();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	// Start-up as the host does it; the profile is then read from the loaded player.
	static PlayerProfile StartUp()
	{
		Main main = TestHost.StartUp();
		// A failed start-up stops the test here, before any profile use.
		Assert.True(main.initialiseSucceeded);
		return PlayerProfile.Instance;
	}

	/// <summary>
	/// Activates the menus and gives both reward panels three text slots under the panel; Shown
	/// later lists only the active ones.
	/// </summary>
	static Menus BuildMenus()
	{
		Menus menus = TestHost.Build<Menus>();
		menus.gameObject.SetActive(true);
		foreach (BRewardItemsPanel panel in new[] { menus.rewardItemsDialog.itemRewardsPanel, menus.chestContentsPopup.itemRewardsPanel })
		{
			panel.itemTxts = new[] { TestHost.Build<TextMeshProUGUI>(panel.transform), TestHost.Build<TextMeshProUGUI>(panel.transform), TestHost.Build<TextMeshProUGUI>(panel.transform) };
		}
		return menus;
	}

	static string[] Shown(BRewardItemsPanel panel)
	{
		// Keeps slot order, so the expected arrays list rewards in the order the panel fills them.
		return panel.itemTxts.Where(txt => txt.gameObject.activeSelf).Select(txt => txt.text).ToArray();
	}

	// The amount in the saved player data. The service writes a waiting save once three seconds have passed since
	// its last write (or its first frame).
	static int Saved(CurrencyType currency)
	{
		// Two 3.5 s frames: the first can only start the three-second count, and the second passes
		// it, so any waiting save is written before the data is read.
		EngineHost.Frame(3.5f);
		EngineHost.Frame(3.5f);
		JToken amount = JObject.Parse(NKDontDestroySingleton<TKProfileService>.getSingleton().Player.Data)["currencies"][currency.ToString()];
		// A currency absent from the saved JSON counts as zero.
		return amount == null ? 0 : (int)amount;
	}

	static ShopItemDef GemPack(string uid, float price, int gems)
	{
		// Priced in USD; the new sprite lets tests check by reference that the dialog shows this
		// item's image.
		ShopItemDef item = new ShopItemDef { uid = uid, costCurrency = CurrencyType.USD, cost = price, image = new Sprite() };
		item.lootSet = new LootSet(true, AnalyticsManager.LootSources.Shop);
		item.lootSet.loot.Add(new LootCurrency(CurrencyType.Gems, gems));
		return item;
	}

	[Fact]
	public void CurrencyPurchaseShowsTheCostThenPaysSavesAndCallsTheListener()
	{
		PlayerProfile profile = StartUp();
		Menus menus = BuildMenus();
		BuyConfirmDialog dialog = TestHost.Build<BuyConfirmDialog>(menus.transform);
		profile.AddCurrency(3000000, CurrencyType.Gold);
		int paid = 0;

		// Cost 2,500,000 is shown as "2.5M"; the video offer shows "-15 minutes" when no time
		// reduction is passed, and the shop button appears because a shop tab is given.
		dialog.ShowPurchase("Upgrade the tower?", 2500000, CurrencyType.Gold, true, shopTab: ShopTab.Gold);
		dialog.AddPurchaseSuccessEvent(() => paid++);
		Assert.Equal("Upgrade the tower?", dialog.descTxt.text);
		Assert.Equal("2.5M", dialog.buyCostTxt.text);
		Assert.Same(DataAsset.Instance.def.globalAssets.currencySprites[(int)CurrencyType.Gold], dialog.currencyIcon.sprite);
		Assert.True(dialog.videoBtn.gameObject.activeSelf);
		Assert.False(dialog.videoGemsBtn.gameObject.activeSelf);
		Assert.Equal("-15 minutes", dialog.videoTxt.text);
		Assert.True(dialog.shopBtn.gameObject.activeSelf);

		dialog.buyBtn.onClick.Invoke();
		Assert.Equal(1, paid);
		Assert.False(dialog.gameObject.activeSelf);
		// Paying leaves 3,000,000 − 2,500,000 = 500,000 gold in the saved data.
		Assert.Equal(500000, Saved(CurrencyType.Gold));

		// Below a million the digits are grouped; a zero time reduction hides the video offer.
		dialog.ShowPurchase("Again?", 1500, CurrencyType.Gold, true, timeReduction: 0);
		Assert.Equal("1,500", dialog.buyCostTxt.text);
		Assert.False(dialog.videoBtn.gameObject.activeSelf);
		// No shop tab was passed this time, so the shop button is hidden.
		Assert.False(dialog.shopBtn.gameObject.activeSelf);
	}

	[Fact]
	public void AListenerThatOpensTheDialogAgainKeepsTheNewListener()
	{
		PlayerProfile profile = StartUp();
		BuyConfirmDialog dialog = TestHost.Build<BuyConfirmDialog>(BuildMenus().transform);
		profile.AddCurrency(100, CurrencyType.Gold);
		List<string> runs = new List<string>();

		dialog.ShowPurchase("First?", 10, CurrencyType.Gold);
		dialog.AddPurchaseSuccessEvent(() =>
		{
			runs.Add("first");
			// Opening the dialog again from inside the success listener replaces the pending
			// purchase and its listener.
			dialog.ShowPurchase("Second?", 20, CurrencyType.Gold);
			dialog.AddPurchaseSuccessEvent(() => runs.Add("second"));
		});
		dialog.buyBtn.onClick.Invoke();
		// The dialog stays open because the first listener reopened it.
		Assert.True(dialog.gameObject.activeSelf);
		dialog.buyBtn.onClick.Invoke();
		// The second click runs only the new listener, so "first" appears once; the gold paid is
		// 10 + 20, leaving 100 − 30 = 70.
		Assert.Equal(new[] { "first", "second" }, runs);
		Assert.Equal(70, Saved(CurrencyType.Gold));
	}

	[Fact]
	public void BuyingWithoutEnoughCurrencyOpensTheShopOnThatCurrencyAndPaysNothing()
	{
		PlayerProfile profile = StartUp();
		Menus menus = BuildMenus();
		BuyConfirmDialog dialog = TestHost.Build<BuyConfirmDialog>(menus.transform);
		profile.AddCurrency(40, CurrencyType.Gems);
		int paid = 0;

		dialog.ShowPurchase("Finish now?", 50, CurrencyType.Gems);
		dialog.AddPurchaseSuccessEvent(() => paid++);
		// With 40 gems and a cost of 50, the listener is not called; the dialog closes and the
		// shop opens on the gems tab.
		dialog.buyBtn.onClick.Invoke();

		Assert.Equal(0, paid);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.True(menus.shopItemMenu.gameObject.activeSelf);
		Assert.Equal(ShopTab.Gems, menus.shopItemMenu.tab);
		// Affording 40 but not 41 shows the balance was left untouched.
		Assert.True(profile.CanAfford(40, CurrencyType.Gems));
		Assert.False(profile.CanAfford(41, CurrencyType.Gems));
	}

	[Fact]
	public void VideoWithoutAnAdShowsTheErrorAndTheGemsInsteadOfAVideoCostThree()
	{
		PlayerProfile profile = StartUp();
		Menus menus = BuildMenus();
		BuyConfirmDialog dialog = TestHost.Build<BuyConfirmDialog>(menus.transform);
		int watched = 0;

		dialog.ShowPurchase("Speed up?", 100, CurrencyType.Gems, true);
		dialog.AddVideoSuccessEvent(() => watched++);
		// No ad is available in the test host, so the listener does not run and the error message
		// opens in the confirm dialog instead.
		dialog.videoBtn.onClick.Invoke();
		Assert.Equal(0, watched);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.True(menus.confirmDialog.gameObject.activeSelf);
		Assert.Equal("No video is available right now. Please try again later.", menus.confirmDialog.messageTxt.text);

		// With video ads disabled, the gems button replaces the video button and shows the same
		// time reduction.
		TKProfileService.enableVideoAds = false;
		profile.AddCurrency(5, CurrencyType.Gems);
		dialog.ShowPurchase("Speed up?", 100, CurrencyType.Gems, true, timeReduction: 30);
		dialog.AddVideoSuccessEvent(() => watched++);
		Assert.False(dialog.videoBtn.gameObject.activeSelf);
		Assert.True(dialog.videoGemsBtn.gameObject.activeSelf);
		Assert.Equal("-30 minutes", dialog.videoGemsTxt.text);
		dialog.videoGemsBtn.onClick.Invoke();
		Assert.Equal(1, watched);
		// The gems offer charges three: 5 − 3 = 2 gems remain in the saved data.
		Assert.Equal(2, Saved(CurrencyType.Gems));
	}

	[Fact]
	public void AppStoreRefusesThePurchaseAndNothingIsAwarded()
	{
		PlayerProfile profile = StartUp();
		Menus menus = BuildMenus();
		BuyConfirmIAPDialog dialog = TestHost.Build<BuyConfirmIAPDialog>(menus.transform);
		ShopItemDef pack = GemPack("gems-500", 4.99f, 500);
		int bought = 0;

		// A sale item and a multiplier of 2 show both prices, hide the plain button text, and show
		// the loot doubled: 500 × 2 = 1,000 Gems with +500 as bonus.
		dialog.ShowPurchase(pack, () => bought++, GemPack("gems-500-sale", 2.99f, 500), 2f);
		Assert.Same(pack.image, dialog.itemImage.sprite);
		Assert.True(dialog.saleOnObj.activeSelf);
		Assert.False(dialog.buyBtnTxt.gameObject.activeSelf);
		Assert.Equal("$4.99", dialog.oldPriceTxt.text);
		Assert.Equal("$2.99", dialog.salePriceTxt.text);
		Assert.True(dialog.bonusRewardObj.activeSelf);
		Assert.Equal("2", dialog.rewardMultiplierTxt.text);
		Assert.Equal("1,000 Gems (+500 bonus)", dialog.msgTxt.text);
		// Doubling affects the display only; the pack's own loot amount stays 500.
		Assert.Equal(500, pack.lootSet.loot[0].amount);

		// No purchase was approved in the app store, so the purchase fails: nothing is bought or
		// awarded, the dialog stays open with its button usable again, and no reward dialog opens.
		dialog.buyBtn.onClick.Invoke();
		Assert.Equal(0, bought);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.True(dialog.buyBtn.interactable);
		Assert.False(profile.CanAfford(1, CurrencyType.Gems));
		Assert.False(menus.rewardItemsDialog.gameObject.activeSelf);

		// Without a sale item the plain price is shown on the button and the message lists the
		// loot once.
		dialog.ShowPurchase(pack, () => bought++);
		Assert.True(dialog.buyBtnTxt.gameObject.activeSelf);
		Assert.Equal("$4.99", dialog.buyBtnTxt.text);
		Assert.False(dialog.saleOnObj.activeSelf);
		Assert.False(dialog.bonusRewardObj.activeSelf);
		Assert.Equal("500 Gems", dialog.msgTxt.text);
	}

	[Fact]
	public void PurchaseTheTestApprovesAwardsTheLootAndOpensTheRewards()
	{
		PlayerProfile profile = StartUp();
		Menus menus = BuildMenus();
		BuyConfirmIAPDialog dialog = TestHost.Build<BuyConfirmIAPDialog>(menus.transform);
		ShopItemDef bundle = GemPack("fighter-bundle", 9.99f, 100);
		bundle.lootSet.AddSoulStone(UnitCode.Fighter);
		int bought = 0;

		// Approving the uid before the click lets this purchase succeed.
		AppStore.ApprovePurchase("fighter-bundle");
		dialog.ShowPurchase(bundle, () => bought++, null, 1, UnitCode.Fighter);
		// Passing a unit puts its name first in the message, above each loot line.
		Assert.Equal("Fighter\n100 Gems\n1 Fighter Soul Stone", dialog.msgTxt.text);
		dialog.buyBtn.onClick.Invoke();

		Assert.Equal(1, bought);
		Assert.False(dialog.gameObject.activeSelf);
		// The gems and the soul stone are both awarded, and the rewards dialog lists them in loot
		// order.
		Assert.Equal(100, Saved(CurrencyType.Gems));
		Assert.Equal(1, (int)profile.soulStones[UnitCode.Fighter]);
		Assert.True(menus.rewardItemsDialog.gameObject.activeSelf);
		Assert.Equal("Items Purchased", menus.rewardItemsDialog.titleTxt.text);
		Assert.Equal(new[] { "100 Gems", "1 Fighter Soul Stone" }, Shown(menus.rewardItemsDialog.itemRewardsPanel));
	}

	[Fact]
	public void ChestPopupShowsTheSetsRewardsWhilePressedAtTheOffset()
	{
		Menus menus = BuildMenus();
		ChestContentsPopup popup = menus.chestContentsPopup;
		popup.gameObject.SetActive(false);
		// Built without the test host; the popup is found through the built menus.
		ChestPopupDisplayer chest = new GameObject("Chest").AddComponent<ChestPopupDisplayer>();
		chest.transform.position = new Vector3(10f, 20f, 5f);
		chest.popupOffset = new Vector3(1f, 2f, 3f);
		chest.chestName = "Daily Chest";
		chest.lootSet = new LootSet(true, AnalyticsManager.LootSources.DailyChest);
		chest.lootSet.AddRandomAdventureLoot(3);
		chest.lootSet.AddSoulStone(UnitCode.Mage);

		chest.OnPointerDown(new PointerEventData());
		Assert.True(popup.gameObject.activeSelf);
		// The popup sits at the chest position plus the offset in x and y only: (10 + 1, 20 + 2)
		// with z kept at 5, so the offset's z of 3 is not applied.
		Assert.Equal(new Vector3(11f, 22f, 5f), popup.transform.position);
		Assert.Equal("Daily Chest", popup.titleTxt.text);
		Assert.Equal(new[] { "3 Adventure Loot", "1 " + DataAsset.Instance.def.GetUnit(UnitCode.Mage).UnitName + " Soul Stone" }, Shown(popup.itemRewardsPanel));
		chest.OnPointerUp(new PointerEventData());
		Assert.False(popup.gameObject.activeSelf);

		chest.OnPointerDown(new PointerEventData());
		// Leaving the chest while pressed hides the popup, like releasing it.
		chest.OnPointerExit(new PointerEventData());
		Assert.False(popup.gameObject.activeSelf);

		// An inactive chest does not open the popup on press.
		chest.active = false;
		chest.OnPointerDown(new PointerEventData());
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void ConversionRollsAdventureItemsAndMergesLikeRewards()
	{
		LootSet rolled = new LootSet(true, AnalyticsManager.LootSources.DailyChest);
		rolled.AddRandomAdventureLoot(3);
		rolled.AddSoulStone(UnitCode.Fighter);
		rolled.AddSoulStone(UnitCode.Fighter);
		rolled.AddGuildMarks(10);

		LootSet chest = rolled.Convert(LootSetConvertConfig.CreateDailyTreasureChest());
		// Convert builds a new set: the rolled set still has its four entries.
		Assert.Equal(4, rolled.loot.Count);
		Assert.DoesNotContain(chest.loot, loot => loot is LootRandomAdventure);
		// The two soul stone entries merge into one with amount 2, and guild marks keep their 10.
		Assert.Equal(2, chest.loot.OfType<LootSoulStone>().Single().amount);
		Assert.Equal(10, chest.loot.OfType<LootGuildMarks>().Single().amount);
		LootCurrency[] drops = chest.loot.OfType<LootCurrency>().ToArray();
		// The three random adventure items become currency drops totalling 750 under the daily
		// chest config, each currency appearing once and drawn from gold, food and training
		// points; the default config gives 300.
		Assert.Equal(750, drops.Sum(drop => drop.amount));
		Assert.Equal(drops.Length, drops.Select(drop => drop.currency).Distinct().Count());
		Assert.All(drops, drop => Assert.Contains(drop.currency, new[] { CurrencyType.Gold, CurrencyType.Food, CurrencyType.TrainingPoints }));
		Assert.Equal(300, rolled.Convert(new LootSetConvertConfig()).loot.OfType<LootCurrency>().Sum(drop => drop.amount));
	}

	[Fact]
	public void EventsAreActiveFromTheirStartUntilTheirEndOnTheServerClock()
	{
		PlayerProfile profile = StartUp();
		Assert.Equal(new[] { "prestige-1", "prestige-2" }, SKUSettings.Instance.GetEvents(SKUEventType.Prestige, false).Select(e => e.id));
		// Of the two prestige events listed, prestige-2 is the one active now.
		Assert.Equal("prestige-2", profile.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige).eventID);
		Assert.Equal("daily-rewards-2", SKUSettings.Instance.GetEvents(SKUEventType.DailyRewards, true).Single().id);

		// On the server clock the current events end as the next daily-reward event starts.
		Server.TimeOffset = new DateTime(2100, 1, 1, 0, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
		// Moving the server clock to 2100 and syncing the timer again ends the current events.
		NKDontDestroySingleton<NKTimer>.getSingleton().Init(synced => Assert.True(synced));
		Assert.Null(profile.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige));
		// The last active prestige event is still reported after it ends.
		Assert.Equal("prestige-2", profile.gameEventManager.GetLastActiveGameEvent(SKUEventType.Prestige).eventID);
		Assert.Equal("daily-rewards-3", SKUSettings.Instance.GetEvents(SKUEventType.DailyRewards, true).Single().id);
	}
}
