/*
 * Lists a toggle for each supported language, built when the dialog opens and destroyed when it
 * closes, with the profile's current language switched on.
 */
using System.Collections.Generic;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NK.Common.Analytics;
public class LanguagePickDialog : Menu {

	public Button closeBtn;
	public GameObject container;
	public ToggleGroup languageButtonGroup;
	public FlagPane flagPanePrefab;
	public TextMeshProUGUI titleTxt;

	List<SmartCultureInfo> availableLanguages;
	List<Toggle> languageButtons;

	private void Awake()
	{
		closeBtn.onClick.AddListener(BackClicked);
		availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
		titleTxt.text = Localization.Instance.GetText("LanguagePickDlg.Title");
	}

	public void Open()
	{
		Show();
		CreatePanes();
	}

	public override void BackClicked()
	{
		RemovePanes();
		Hide();
	}

	private void CreatePanes()
	{
		languageButtons = new List<Toggle>();
		foreach (var availableLanguage in availableLanguages)
		{
			FlagPane newFlagPane = Instantiate(flagPanePrefab);
			newFlagPane.transform.SetParent(container.transform, false);
			newFlagPane.Init(availableLanguage,null);
			languageButtons.Add(newFlagPane.selectLanguageBtn);

			// Panes are added in the same order as availableLanguages, so the index returned by
			// IndexOf picks this language's toggle.
			if (availableLanguage.languageCode == Secure.PlayerProfile.Instance.currentLanguage)
			{
				var idx = availableLanguages.IndexOf(availableLanguage);
				languageButtons [idx].isOn = true;
			}
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, and because CreatePanes runs on each open,
	/// reopening after BackClicked starts from an empty container.
	/// </summary>
	private void RemovePanes()
	{
		foreach (Transform child in container.transform)
		{
			Destroy(child.gameObject);
		}
	}

}
