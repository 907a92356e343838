/*
 * Confirms a real-money store purchase of a shop item, optionally at a sale price and with boosted
 * rewards. ShowPurchase records the item shown, the item actually bought (the sale item when one
 * is given) and a converted copy of its loot, which is scaled when the multiplier is not 1.
 * BuyUSDClicked sends the bought item's uid to the store, and on success PurchaseSuccess grants
 * that loot, shows it, runs the caller's callback and saves.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BuyConfirmIAPDialog : Menu
{
	public Button closeBtn;
	public Image itemImage;
	public TextMeshProUGUI msgTxt;
	public Button buyBtn;
	public TextMeshProUGUI buyBtnTxt;
	public GameObject saleOnObj;
	public TextMeshProUGUI salePriceTxt;
	public TextMeshProUGUI oldPriceTxt;
	public GameObject bonusRewardObj;
	public TextMeshProUGUI rewardMultiplierTxt;
	public TextMeshProUGUI lblTitle;
	private ShopItemDef shopItemDef;
	/// <summary>
	/// Differs from shopItemDef only when a sale item is passed, and its uid is what the store is
	/// asked to charge.
	/// </summary>
	private ShopItemDef shopItemToPurchase;
	private LootSet lootSetToAward;

	Action PurchaseSuccessCallBack;

	private void Awake()
	{
		lblTitle.text = Localization.Instance.GetText("BuyConfirmIAPDlg.Title");
		buyBtn.onClick.AddListener(BuyUSDClicked);
		closeBtn.onClick.AddListener(BackClicked);
	}

	public void ShowPurchase(ShopItemDef shopItemDef, Action purchaseSuccessCallback, ShopItemDef saleItemDef = null, float rewardMultiplier = 1, UnitCode unitCode = UnitCode.None)
	{
		Show ();
		this.shopItemDef = shopItemDef;
		this.shopItemToPurchase = shopItemDef;
		lootSetToAward = shopItemDef.lootSet.Convert(new LootSetConvertConfig());

		PurchaseSuccessCallBack = purchaseSuccessCallback;

		itemImage.sprite = shopItemDef.image;

		if (saleItemDef != null)
		{
			shopItemToPurchase = saleItemDef;
			saleOnObj.SetActive (true);
			buyBtnTxt.gameObject.SetActive(false);
			oldPriceTxt.text = shopItemDef.GetCostString();
			salePriceTxt.text = shopItemToPurchase.GetCostString();
		}
		else
		{
			buyBtnTxt.gameObject.SetActive(true);
			buyBtnTxt.text = shopItemToPurchase.GetCostString();
			saleOnObj.SetActive(false);
		}

		if (rewardMultiplier != 1) {
			bonusRewardObj.SetActive (true);
			rewardMultiplierTxt.text = rewardMultiplier.ToString();
			// Only the converted copy is scaled; shopItemDef.lootSet keeps its original amounts
			// and is passed to the description alongside it.
			TheHonestMerchant.ApplyMultiplication(lootSetToAward, rewardMultiplier);
		} else {
			bonusRewardObj.SetActive (false);
		}

		msgTxt.text = shopItemDef.GetDescriptionSpecial (lootSetToAward, shopItemDef.lootSet, rewardMultiplier != 1, unitCode);
	}

	void BuyUSDClicked()
	{
		// Only items priced in USD start a store purchase, and the button stays locked until the
		// store answers, whether it succeeds or not.
		if (shopItemDef.costCurrency == CurrencyType.USD)
		{
			SetInteractable(false);
			StoreHelper.storeController.TryPurchaseItem(shopItemToPurchase.uid, ((result, msg) =>
			{
				if (result)
				{
					PurchaseSuccess();
				}
				SetInteractable(true);
			}));
		}
	}

	protected void PurchaseSuccess()
	{
		TheHonestMerchant.ApplyPurchase(shopItemToPurchase, lootSetToAward);
		SoundManager.PlaySFX (AudioEffectType.UI_BUY);
		Hide ();

		if (lootSetToAward.HasLoot())
		{
			Menus.Instance.rewardItemsDialog.Open (lootSetToAward, Localization.Instance.GetText("ShopItemDlg.ItemsPurchased"));
		}

		if (PurchaseSuccessCallBack != null)
		{
			PurchaseSuccessCallBack.Invoke();
		}

		Secure.PlayerProfile.Instance.Save(true);
	}

	public override void BackClicked()
	{
		// Clears the callback, so a store success that arrives after closing still grants the loot
		// but does not notify the caller.
		PurchaseSuccessCallBack = null;
		Hide();
	}
}
