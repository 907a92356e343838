using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Secure;
using TMPro;

/// <summary>
/// Campaign menu listing one card for each available campaign, with event campaigns moved to the
/// top.
/// </summary>
public class CampaignPanel : Menu
{
	public Button backBtn;
	public GameObject content;
	public CampaignPane campPanePrefab;

	public TextMeshProUGUI lblTitle;

    //Campaign panes
    private List<CampaignPane> campaigns = new List<CampaignPane>();

    private void Awake()
    {
        lblTitle.text = Localization.Instance.GetText("CampaignDlg.Title");

		backBtn.onClick.AddListener(BackClicked);

		campPanePrefab.gameObject.SetActive(false);
    }

	/// <summary>
	/// A value other than -1 opens that campaign's map straight away, but only if the campaign is
	/// unlocked.
	/// </summary>
	public void Open(int openCampaignID = -1)
    {
        SoundManager.PlaySFX(AudioEffectType.UI_OPENCAMPAIGN);
        Show();

        Refresh();

        // This is used to test specific campaigns without having to do everything else before it
        if(openCampaignID != -1)
		{
            foreach (CampaignPane cp in campaigns)
            {
				if((int)cp.CampaignData.campaignID == openCampaignID)
				{
					if (cp.CampaignData.IsCampaignUnlocked())
					{
						Menus.Instance.mapMenu.Open((int)cp.CampaignData.campaignID);
					}
				}
            }
        }
    }

    //If we press back button, then this panel closes
	public override void BackClicked()
	{
		Hide();
	}


    //Add a campaign pane to the scroll panel
    private CampaignPane AddCampPane(CampaignData campaign)
	{
		CampaignPane cp = Instantiate( campPanePrefab );
		cp.SetCampaign(campaign);

		cp.transform.SetParent(content.transform, false);
		cp.gameObject.SetActive(true);

		cp.CampPaneClickedEvent += CampPaneClicked;

		return cp;
	}

    //Go through the list and create a card for all campaigns that can unlocked based upon keys/glory cost/campaign is active
    private void CheckAndAddPanesForCampaigns()
    {
		//Wipe the old panes; a card whose event ended has destroyed itself already
		foreach (CampaignPane cp in campaigns) {
            if (cp != null)
                Destroy(cp.gameObject);
        }
        // The old cards are destroyed and a new list is built each time, so refreshing never
        // leaves duplicate cards.
        campaigns = new List<CampaignPane>();

        List<CampaignData> allAvailCampaigns = PlayerProfile.Instance.validCampaignData;
        //Parse the campaigns that are discovered and see if they are available
        foreach (var campaign in allAvailCampaigns)
        {
            if (campaign.IsAvailable())
            {
                //Adding missing panes
                campaigns.Add(AddCampPane(campaign));
            }
        }
    }

    public void Refresh()
    {
        // Runs before the cards are built, so the card list is made from the validated campaign
        // data.
        PlayerProfile.Instance.ValidateDynamicCampaigns();

        CheckAndAddPanesForCampaigns();

        // Walks backwards so that removing an entry does not skip the next one.
        for (int i = campaigns.Count - 1; i >= 0; i--)
        {
            CampaignPane cp = campaigns[i];
            if (cp.gameObject == null || cp.deleteMe)
            {
                campaigns.Remove(cp);
            }
        }

        foreach (CampaignPane cp in campaigns)
        {
            if (cp.CampaignData.IsEvent)
            {
                // Moving each event card to first place leaves the events at the top in reverse
                // list order.
                cp.gameObject.transform.SetAsFirstSibling();
            }
        }
    }

    //Opens the map for the campaign
    private void CampPaneClicked(CampaignPane cp)
    {
        Menus.Instance.mapMenu.Open((int)cp.CampaignData.campaignID);
    }
}
