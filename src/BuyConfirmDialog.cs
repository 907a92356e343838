/*
 * Confirms spending an in-game currency amount, optionally offering a rewarded ad, a fixed 3-unit
 * payment in place of the ad, or a jump to a shop tab. ShowPurchase fills the dialog and keeps the
 * cost and currency for the click handlers, and callers register one purchase listener and one
 * video listener through the two setters. Every exit hides the dialog and clears both listeners,
 * so each showing fires at most one listener.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using IndiesGame;
using Renromex.Framework.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NK.Common.Analytics;

public class BuyConfirmDialog : Menu {
	public GameObject resizeableBG;
	public Button backBtn;
	public TextMeshProUGUI descTxt;
	public Button buyBtn;
	public TextMeshProUGUI buyCostTxt;
	public Image currencyIcon;
	public Button videoBtn;
	public Button shopBtn;
	public TextMeshProUGUI videoTxt;
	public TextMeshProUGUI lblVideoHeading;
	public TextMeshProUGUI lblLoading;
	public TextMeshProUGUI shopBtnTxt;
	public GameObject loadSpinner;
	public Button videoGemsBtn;
	public TextMeshProUGUI videoGemsTxt;

	float cost;
	CurrencyType currencyType;
	AnalyticsManager.VideoRewardType videoRewardType;
	ShopTab shopTab;
	System.Action PurchaseSuccessEvent;
	System.Action VideoSuccessEvent;

	private void Awake()
	{
		lblVideoHeading.text = Localization.Instance.GetText("BuyConfirmDlg.WatchVideo");
		lblLoading.text = Localization.Instance.GetText("BuyConfirmDlg.Loading");
		shopBtnTxt.text = Localization.Instance.GetText("ShopDlg.Title");
		buyBtn.onClick.AddListener(BuyClicked);
		backBtn.onClick.AddListener(BackClicked);
		videoBtn.onClick.AddListener(VideoClicked);
		shopBtn.onClick.AddListener(ShopClicked);

		videoGemsBtn.onClick.AddListener(VideoGemsClicked);
	}

	public void ShowPurchase(string message, float cost, CurrencyType currencyType, bool showVideoOption = false, AnalyticsManager.VideoRewardType videoRewardType = AnalyticsManager.VideoRewardType.Interstitial, int timeReduction = 15, ShopTab shopTab = ShopTab.None)
	{
		// A non-positive time reduction removes the video option, whatever the caller asked for.
		if (timeReduction <= 0) {
			showVideoOption = false;
		}

		SoundManager.PlaySFX(AudioEffectType.UI_CLICK1);
		this.cost = cost;
		this.currencyType = currencyType;
		this.videoRewardType = videoRewardType;
		this.shopTab = shopTab;
		Show();

		descTxt.text = message;

		// Below one million, N0 in the current culture gives a rounded whole number with group
		// separators. From one million up, the two commas before the point divide by 1,000,000, so
		// 2500000 shows as 2.5M and 12000000 as 12M, and the invariant culture keeps the dot as
		// the decimal separator.
		string costStr;
		if (cost < 1000000) {
			costStr = cost.ToString ("N0");
		} else {
			costStr = cost.ToString ("#,##0,,.#M", CultureInfo.InvariantCulture);
		}
		buyCostTxt.text = costStr;

		// Undoes the disabled buttons and spinner that an earlier video attempt may have left on
		// this reused dialog.
		EnableButtons ();

		// The sprite array is indexed by the enum's integer value, so its order must match
		// CurrencyType.
		currencyIcon.sprite = DataAsset.Instance.def.globalAssets.currencySprites[(int)currencyType];

		videoBtn.gameObject.SetActive(false);
		videoGemsBtn.gameObject.SetActive(false);
		// When the option is on, exactly one of the two buttons appears: the ad button if video
		// ads are enabled, otherwise the paid one, whose label copies the time text.
		if (showVideoOption)
		{
			if (TKProfileService.enableVideoAds)
			{
				videoBtn.gameObject.SetActive(true);
			}
			else
			{
				videoGemsBtn.gameObject.SetActive(true);
			}

			videoTxt.gameObject.SetActive(timeReduction != 0);
			// With the default reduction of 15, the Time placeholder receives -15.
			videoTxt.text = Localization.Instance.GetFormatedText("BuyConfirmDlg.WatchVideoTime", "Time", "-" + timeReduction.ToString ());
			videoGemsTxt.text = videoTxt.text;
		}

		shopBtn.gameObject.SetActive (shopTab != ShopTab.None);
	}

	/// <summary>
	/// Assigns rather than adds, so a second call replaces the first listener. ShowPurchase leaves
	/// listeners alone, so this may be called before or after it.
	/// </summary>
	public void AddPurchaseSuccessEvent(System.Action listener)
	{
		PurchaseSuccessEvent = listener;
	}

	public void AddVideoSuccessEvent(System.Action listener)
	{
		VideoSuccessEvent = listener;
	}

	void RemoveEvents()
	{
		PurchaseSuccessEvent = null;
		VideoSuccessEvent = null;
	}

	/// <summary>
	/// The listeners are cleared before the one that was set runs, so it can open another dialog,
	/// or this one again, with new listeners.
	/// </summary>
	void RemoveEventsAndCall(System.Action listener)
	{
		RemoveEvents();
		if (listener != null)
		{
			listener();
		}
	}

	private void CancelClicked()
	{
		Hide();
		RemoveEvents();
	}

	public override void BackClicked()
	{
		Hide();
		RemoveEvents();
	}

	void EnableButtons()
	{
		buyBtn.interactable = true;
		videoBtn.interactable = true;
		videoGemsBtn.interactable = true;
		shopBtn.interactable = true;
		loadSpinner.SetActive (false);
	}

	void DisableButtons()
	{
		buyBtn.interactable = false;
		videoBtn.interactable = false;
		videoGemsBtn.interactable = false;
		loadSpinner.SetActive (true);
	}

	private void BuyClicked()
	{
		// On a shortfall nothing is charged, both listeners are dropped and the player is sent to
		// the shop for that currency.
		if (Secure.PlayerProfile.Instance.CanAfford(cost, currencyType))
		{
			Secure.PlayerProfile.Instance.SubtractCurrency(cost, currencyType);
            Secure.PlayerProfile.Instance.Save(false);
            SoundManager.PlaySFX(AudioEffectType.UI_CLICK2);
			Hide();
			RemoveEventsAndCall(PurchaseSuccessEvent);
		}
		else
		{
			Hide();
			RemoveEvents();
			GameController.RedirectToShop (currencyType);
		}
	}

	private void VideoClicked()
	{
		DisableButtons ();
		// The buttons stay locked until the ad helper answers, and on failure its error message is
		// shown in the shared confirm dialog.
		NKDontDestroySingleton<AdsHelper>.getSingleton().ShowRewardedIfReady((result, errorMsg) =>
		{
			if (result)
			{
				Hide();
				RemoveEventsAndCall(VideoSuccessEvent);
			}
			else
			{
				Hide ();
				RemoveEvents();
				Menus.Instance.confirmDialog.ShowOk(errorMsg);
			}
		}, videoRewardType.ToString());
	}

	private void VideoGemsClicked()
	{
		int videoGemsCost = 3;

		if (Secure.PlayerProfile.Instance.CanAfford(videoGemsCost, currencyType))
		{
			Secure.PlayerProfile.Instance.SubtractCurrency(videoGemsCost, currencyType);
            Secure.PlayerProfile.Instance.Save(false);
            SoundManager.PlaySFX(AudioEffectType.UI_CLICK2);
			Hide();
			RemoveEventsAndCall(VideoSuccessEvent);
		}
		else
		{
			Hide();
			RemoveEvents();
			GameController.RedirectToShop (currencyType);
		}
	}

    private void ShopClicked()
    {
        Hide();
        RemoveEvents();
        Menus.Instance.shopItemMenu.Open(shopTab);
    }
}
