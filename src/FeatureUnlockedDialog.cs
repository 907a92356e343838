using Secure;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Announces a feature that a lord level opened, and marks it seen so it is announced once.
/// </summary>
public class FeatureUnlockedDialog : Menu
{
	public Button okBtn;
	public TextMeshProUGUI featureTxt;

	private void Awake()
	{
		okBtn.onClick.AddListener(BackClicked);
	}

	public void Open()
	{
		Show();
		FeatureUnlock featureUnlock = PlayerProfile.Instance.GetUnseenFeatureUnlock();
		featureTxt.text = Localization.Instance.GetText("FeatureUnlockedDlg." + featureUnlock.type);
		featureUnlock.seen = true;
		PlayerProfile.Instance.Save();
	}
}
