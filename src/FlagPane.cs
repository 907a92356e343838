using NK.Common.Analytics;
using Renromex.Framework.Utils;
using Secure;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One language on the language picker, with its flag and its name in that language; turning its
/// toggle on makes it the game's language.
/// </summary>
public class FlagPane : MonoBehaviour
{
	public Toggle selectLanguageBtn;
	public Image flagImg;
	public TextMeshProUGUI nameTxt;

	SmartCultureInfo language;

	// The only caller passes null as the second argument, so its type is not known.
	public void Init(SmartCultureInfo language, object unknown)
	{
		this.language = language;
		nameTxt.text = language.nativeName;
		flagImg.sprite = ResourcesHelper.Load<Sprite>("Flags/flag-" + language.languageCode);
		selectLanguageBtn.onValueChanged.AddListener(LanguageToggled);
	}

	void LanguageToggled(bool isOn)
	{
		// The picker turns the current language's toggle on while it builds the panes; that is not
		// a choice.
		if (!isOn || language.languageCode == PlayerProfile.Instance.currentLanguage)
		{
			return;
		}
		LanguageManager.Instance.ChangeLanguage(language);
		PlayerProfile.Instance.currentLanguage = language.languageCode;
		PlayerProfile.Instance.Save();
		// Labels take their text once, in Awake, so the menus scene is loaded again to show them
		// in the new language.
		NKDontDestroySingleton<SceneLoadHelper>.getSingleton().LoadLevel("MenusScene", true);
	}
}
