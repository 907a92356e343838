/*
 * Shows unclaimed lord level rewards one level at a time, with an enter and an exit animation.
 * Each display reads the last claimed level, fills the texts for the next level, then claims that
 * reward and saves, so the next display moves on by one. When the exit animation finishes, a
 * pending feature unlock is shown first, then any further rewards, and the dialog hides once none
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LordLevelUpDialog : Menu
{
	public TextMeshProUGUI lordLevelTxt;
	public TextMeshProUGUI rewardFoodTxt;
	public TextMeshProUGUI rewardTPTxt;
	public TextMeshProUGUI rewardSPTxt;
	public TextMeshProUGUI rewardFoodStorageTxt;
	public TextMeshProUGUI rewardOldFoodStorageTxt;
	public TextMeshProUGUI maxHeroLevelTxt;
	public TextMeshProUGUI maxOldHeroLevelTxt;
	public TextMeshProUGUI lblMaxHeroLevel;
	public TextMeshProUGUI lblFoodStorage;
	public TextMeshProUGUI lblRewards;
	public Button wholeMenuBtn;

	bool tappyOn;

	public Animator levelUpDialogAnimator;
	bool exitAnimPlaying;

	public void Open()
	{
		lblMaxHeroLevel.text = Localization.Instance.GetText("KeeperLevelUpDlg.MaxHeroLevel");
		lblFoodStorage.text = Localization.Instance.GetText("KeeperLevelUpDlg.FoodStorage");
		lblRewards.text = Localization.Instance.GetText("KeeperLevelUpDlg.Rewards");
		Show();
		DisplayUnclaimedLordRewards();
	}

	/// <summary>
	/// Runs when control returns from another menu, such as the feature unlock opened below, and
	/// either continues with the next reward or closes.
	/// </summary>
	public override void ReturnShow(Menu menuReturnedFrom)
	{
		if (!Secure.PlayerProfile.Instance.HasLordRewards())
		{
			Hide();
		}
		else
		{
			DisplayUnclaimedLordRewards();
		}
	}

	void DisplayUnclaimedLordRewards()
	{
		levelUpDialogAnimator.SetTrigger("Enter");

		SoundManager.PlaySFX(AudioEffectType.UI_LEVELUP);

		// These values are read before the claim below. With 4 claimed, the level and the new max
		// hero level show 5, the old max shows 4, and food storage compares the size at 5 with the
		// size at 4.
		lordLevelTxt.text = ((int)(Secure.PlayerProfile.Instance.rewardClaimedForLordLevel + 1)).ToString();
		maxHeroLevelTxt.text = ((int)(Secure.PlayerProfile.Instance.rewardClaimedForLordLevel + 1)).ToString();
		maxOldHeroLevelTxt.text = Secure.PlayerProfile.Instance.rewardClaimedForLordLevel.ToString();

		// Fetched before ClaimNextLordReward so that the amounts match the level on display.
		var lordLevelDef = Secure.PlayerProfile.Instance.GetNextLordReward ();

		rewardFoodTxt.text = lordLevelDef.rewardFood.ToString();
		rewardTPTxt.text = lordLevelDef.rewardTP.ToString();
		rewardSPTxt.text = lordLevelDef.rewardSP.ToString();

		var oldClaimed = (int)(Secure.PlayerProfile.Instance.rewardClaimedForLordLevel);

		rewardFoodStorageTxt.text = Secure.PlayerProfile.Instance.kitchen.GetFoodStorageSize(oldClaimed + 1).ToString();
		rewardOldFoodStorageTxt.text = Secure.PlayerProfile.Instance.kitchen.GetFoodStorageSize(oldClaimed).ToString();
		if (Secure.PlayerProfile.Instance.HasLordRewards())
		{
			Secure.PlayerProfile.Instance.ClaimNextLordReward();
            Secure.PlayerProfile.Instance.Save(false);
        }
	}

	public void DialogClicked()
	{
		// Ignores taps until OnAnimFinished clears the flag, so the exit trigger fires once per
		// reward.
		if (exitAnimPlaying)
			return;

		levelUpDialogAnimator.SetTrigger("Exit");
		exitAnimPlaying = true;
	}

	public void OnAnimFinished()
	{
		exitAnimPlaying = false;
		var featureUnlock = Secure.PlayerProfile.Instance.GetUnseenFeatureUnlock();
		if (featureUnlock != null)
		{
			Menus.Instance.featureUnlockedDialog.Open();
		}
		else if (Secure.PlayerProfile.Instance.HasLordRewards())
		{
			DisplayUnclaimedLordRewards();
		}
		else
		{
			Hide();
		}
	}

	public void PlayAudio(AudioEffectType track)
	{
		SoundManager.PlaySFX (track);
	}

	public void SetTappyOn()
	{
		tappyOn = true;
	}

	public bool IsTappyOn()
	{
		return tappyOn;
	}
}
