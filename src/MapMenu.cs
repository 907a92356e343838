using Secure;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The map of one campaign, opened from its card on the campaign menu.
/// </summary>
public class MapMenu : Menu
{
	public Button backBtn;
	public TextMeshProUGUI campaignNameTxt;

	private void Awake()
	{
		backBtn.onClick.AddListener(BackClicked);
	}

	public void Open(int campaignId)
	{
		Show();
		campaignNameTxt.text = PlayerProfile.Instance.GetCampaign(campaignId).CampaignName;
	}
}
