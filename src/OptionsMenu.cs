/*
 * Runs the settings screen: volume sliders saved to the profile, a combat-actions on/off toggle,
 * fullscreen and resolution changes that reload the menus scene, links to tips and language
 * picking, account login state and a quit confirmation. Labels are localized once in Awake, while
 * login state is refreshed each time the object is enabled and kept current through a subscription
 * that OnDisable removes. The quit flow borrows the shared confirm dialog by attaching handlers
 * that detach themselves on either answer.
 */
using System.Collections.Generic;
using Renromex.Framework.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Renromex.LiNK;
using NK.Common.Analytics;


public class OptionsMenu : Menu
{
	public Text buildInfoTxt;
	public Slider soundSlider, musicSlider;
	public Button showCombatActionsBtn;
	public TextMeshProUGUI showCombatActionsTxt;
	public GameObject LoggedIn;
	public GameObject LogIn;
	public GameObject iVePlayedBeforeButton;
	public Button showTipsBtn, showLanguagesBtn;
	public TextMeshProUGUI lblTitle, lblSoundVolume, lblMusicVolume, lblShowCombatActions, lblProfileSupport, lblBackupData;
	public TextMeshProUGUI lblGameTips, lblLanguage, lblPlayedBeforeBtn, lblLoggedIn, lblNotLoggedIn;
	public TextMeshProUGUI lblBackupFailed, lblUploading, lblBackedUp;
	public Transform pnlSteam;
	public TextMeshProUGUI lblFullScreen, lblResolution;
	public TMP_Dropdown cboResolution;
	/// <summary>
	/// Copied once from Screen.resolutions in Awake. cboResolution_changed treats a dropdown index
	/// as an index into this list, so the dropdown options must be in the same order.
	/// </summary>
	List<Resolution> resolutions;
	public TextMeshProUGUI lblFullScreenOn, lblQuit;
	public Image languageIcon;

	private void Awake()
	{
		lblTitle.text = Localization.Instance.GetText("OptionsDlg.Title");
		lblSoundVolume.text = Localization.Instance.GetText("OptionsDlg.SoundVolume");
		lblMusicVolume.text = Localization.Instance.GetText("OptionsDlg.MusicVolume");
		lblShowCombatActions.text = Localization.Instance.GetText("OptionsDlg.ShowCombatActions");
		lblProfileSupport.text = Localization.Instance.GetText("OptionsDlg.ProfileSupport");
		lblBackupData.text = Localization.Instance.GetText("OptionsDlg.BackupData");
		lblGameTips.text = Localization.Instance.GetText("OptionsDlg.GameTips");
		lblPlayedBeforeBtn.text = Localization.Instance.GetText("OptionsDlg.PlayedBeforeBtn");
		lblLoggedIn.text = Localization.Instance.GetText("OptionsDlg.LoggedIn");
		lblNotLoggedIn.text = Localization.Instance.GetText("OptionsDlg.NotLoggedIn");
		lblBackupFailed.text = Localization.Instance.GetText("OptionsDlg.BackupFailed");
		lblUploading.text = Localization.Instance.GetText("OptionsDlg.Uploading");
		lblBackedUp.text = Localization.Instance.GetText("OptionsDlg.BackedUp");

		lblLanguage.text = Localization.Instance.GetText("OptionsDlg.LanguageBtn");

		pnlSteam.gameObject.SetActive (false);
		resolutions = new List<Resolution>(Screen.resolutions);

		UpdateShowCombatActionsText();
		showCombatActionsBtn.onClick.AddListener(ShowCombatActionsClicked);
		showTipsBtn.onClick.AddListener(ShowTipsClicked);
		showLanguagesBtn.onClick.AddListener(ShowLanguagesClicked);

		// Loads the flag sprite whose file name ends with the profile's current language code.
		languageIcon.sprite = ResourcesHelper.Load<Sprite>("Flags/flag-" + Secure.PlayerProfile.Instance.currentLanguage);
	}

	public void cboResolution_changed(int index)
	{
		// Keeps the current fullscreen mode, then reloads MenusScene so that every menu is rebuilt
		// at the new size.
		Screen.SetResolution(resolutions[index].width,resolutions[index].height, Screen.fullScreen);
	    RefreshScrene();
    }

	private void OnEnable()
	{
		// Subscribed on each enable and removed in OnDisable, so reopening the menu does not stack
		// handlers.
		NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccountController.NewLiNKAccountEvent += LoggedInEvent;
		if (NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount != null)
		{
			LoggedIn.SetActive(true);
			LogIn.SetActive(false);
		}
		else
		{
			LoggedIn.SetActive(false);
			LogIn.SetActive(true);
		}

		// The played-before button appears only for a player with no saved data and no linked
		// account, and only when neither onKong nor onNK is set.
		if (string.IsNullOrEmpty(NKDontDestroySingleton<TKProfileService>.getSingleton().Player.Data) && NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount == null && !TKProfileService.onKong && !TKProfileService.onNK)
		{
			iVePlayedBeforeButton.SetActive(true);
		}
		else
		{
			iVePlayedBeforeButton.SetActive(false);
		}
	}

	private void OnDisable()
	{
		NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccountController.NewLiNKAccountEvent -= LoggedInEvent;
	}

	/// <summary>
	/// Switches to the logged-in view as soon as an account is linked while the menu is enabled.
	/// </summary>
	void LoggedInEvent(LiNKAccount newAccount)
	{
		LoggedIn.SetActive(true);
		LogIn.SetActive(false);
	}

	public override void BackClicked()
	{
		Hide();
	}

	public void Open()
	{
		Show();
		SoundManager.PlaySFX(AudioEffectType.UI_CLICK2);
		// Built from BUILD: v, the build version, a space, # and the build number.
		buildInfoTxt.text = "BUILD: v" + BuildInfoSettings.Instance.BuildVersion + " #" + BuildInfoSettings.Instance.buildNumber;
		UpdateAudioSliders ();
	}
        
	public void QuitClicked()
	{
		// Both handlers go on the shared confirm dialog and each removes both, so whichever answer
		// comes, neither stays attached for later uses of that dialog.
		Menus.Instance.confirmDialog.NoClickedEvent += ConfirmDialog_NoClickedEvent;
		Menus.Instance.confirmDialog.YesClickedEvent += ConfirmDialog_YesClickedEvent;
		Menus.Instance.confirmDialog.ShowYesNo(Localization.Instance.GetText("Game.ConfirmQuit.Title"));

		var alert = new MobileNativeDialog
		(
			Localization.Instance.GetText("Game.ConfirmQuit.Title"),
			Localization.Instance.GetText("Game.ConfirmQuit.Message")
		);
	}

	private void ConfirmDialog_YesClickedEvent()
	{
		Menus.Instance.confirmDialog.NoClickedEvent -= ConfirmDialog_NoClickedEvent;
		Menus.Instance.confirmDialog.YesClickedEvent -= ConfirmDialog_YesClickedEvent;
		Application.Quit();
	}

	private void ConfirmDialog_NoClickedEvent()
	{
		Menus.Instance.confirmDialog.NoClickedEvent -= ConfirmDialog_NoClickedEvent;
		Menus.Instance.confirmDialog.YesClickedEvent -= ConfirmDialog_YesClickedEvent;
	}

	void ShowCombatActionsClicked()
	{
		SoundManager.PlaySFX(AudioEffectType.UI_CLICK2);
		if (Secure.PlayerProfile.Instance.options.showCombatActions)
		{
			Secure.PlayerProfile.Instance.options.showCombatActions = false;
        }
        else {
			Secure.PlayerProfile.Instance.options.showCombatActions = true;
        }

        UpdateShowCombatActionsText();
	}

	public void UpdateFullScreenClicked()
	{
		SoundManager.PlaySFX(AudioEffectType.UI_CLICK2);

		// The label uses this computed value rather than reading Screen.fullScreen back, since
		// Unity applies SetResolution only after the current frame.
		var fullScreenBool = !Screen.fullScreen;

		Screen.SetResolution(Screen.width, Screen.height, fullScreenBool);
		UpdateFullScreenText(fullScreenBool);

		RefreshScrene();
	}

	private void RefreshScrene()
    {
        NKDontDestroySingleton<SceneLoadHelper>.getSingleton().LoadLevel("MenusScene", true);
        
    }

	void UpdateShowCombatActionsText()
	{
		if (Secure.PlayerProfile.Instance.options.showCombatActions)
		{
			showCombatActionsTxt.text = Localization.Instance.GetText("OptionsDlg.ShowCombatActions.OnBtn");
		}
		else
		{
			showCombatActionsTxt.text = Localization.Instance.GetText("OptionsDlg.ShowCombatActions.OffBtn");
		}
	}

	void UpdateFullScreenText(bool isFullScreen)
	{
		if (isFullScreen)
		{
			lblFullScreenOn.text = Localization.Instance.GetText("OptionsDlg.ShowCombatActions.OnBtn");
		}
		else
		{
			lblFullScreenOn.text = Localization.Instance.GetText("OptionsDlg.ShowCombatActions.OffBtn");
		}
	}

	void ShowTipsClicked()
	{
		SoundManager.PlaySFX(AudioEffectType.UI_CLICK1);
		Menus.Instance.gameTipsDialog.Open();
	}

	void ShowLanguagesClicked()
	{
		SoundManager.PlaySFX(AudioEffectType.UI_CLICK1);
		Menus.Instance.languagePickDialog.Open();
	}

	public void UpdateAudioSliders()
	{
		// Called from Open so that the sliders show the saved volumes each time the menu appears.
		musicSlider.value = Secure.PlayerProfile.Instance.musicVolume;
		soundSlider.value = Secure.PlayerProfile.Instance.soundVolume;
	}

	public void SetMusicVol()
	{
		// Stores the slider value in the profile, saves, then applies it to playback; SetSoundVol
		// does the same for sound effects.
		Secure.PlayerProfile.Instance.musicVolume = musicSlider.value;
        Secure.PlayerProfile.Instance.Save(false);
        SoundManager.SetMusicVolume(musicSlider.value);
	}

	public void SetSoundVol()
	{
        Secure.PlayerProfile.Instance.soundVolume = soundSlider.value;
        Secure.PlayerProfile.Instance.Save(false);
        SoundManager.SetSFXVolume(soundSlider.value);
	}
}
