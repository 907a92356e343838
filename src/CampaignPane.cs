/*
 * Shows one campaign as a clickable pane. SetCampaign stores the CampaignData and fills in the
 * title, number, event or adventure visuals, image and chests, and UpdateUnlock then picks a
 * locked, newly unlocked or unlocked state. OnEnable reads the stored campaign, so SetCampaign
 * must run before the pane is first enabled. Event campaigns run a once-a-second countdown that
 * destroys the pane when it ends, and clicks go to subscribers of CampPaneClickedEvent.
 */
using System;
using Renromex.Framework.LiNK.SKU;
using Renromex.Players.Caching;
using Renromex.Players.LocalStorage;
using Secure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CampaignPane : MonoBehaviour
{
    public Image campaignImg;
    public TextMeshProUGUI campaignTitleTxt;
    public GameObject adventureCampaignObj;
    public TextMeshProUGUI campaignNumberTxt;

    public GameObject eventCampaignObj;
    public TextMeshProUGUI eventCampaignTimerTxt;
    public GameObject glowObj;

    public Animator unlockedAnimator;

    public GameObject bronzeChest;
	public GameObject silverChest;
	public GameObject goldChest;
	public GameObject rubyChest;

	public MessagePopupDisplayer popupDisplayer;

    private CampaignData campaign;
    private bool unlocked;
    /// <summary>
    /// Set just before the pane destroys itself when an event ends, so a list that holds the pane
    /// can drop it.
    /// </summary>
    public bool deleteMe;

    /// <summary>
    /// Stops a second UpdateEventTimer repeat from starting; OnDisable clears it so the countdown
    /// restarts on re-enable.
    /// </summary>
    private bool timerEnabled;
    public RawImage dynamicImg;
    public GameObject dynamicImgSpinner;

    public CampaignData CampaignData
    {
        get
        {
            return campaign;
        }
    }

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(PaneClicked);

        dynamicImgSpinner.SetActive(false);
    }

    private void OnEnable()
    {
        if (campaign.skuEvent != null && !timerEnabled)
        {
            timerEnabled = true;

            InvokeRepeating("UpdateEventTimer", 0.0f, 1.0f);
        }

        // An unlock that was already seen goes straight to animator state 2; otherwise
        // PlayUnlockAnimation sets state 1 after a 1.5 second delay.
        if (unlocked)
        {
            if (campaign.hasUnlockBeenSeen)
            {
                unlockedAnimator.SetInteger("State", 2);
            }
            else
            {
                Invoke("PlayUnlockAnimation", 1.5f);
            }
        }
    }

    private void OnDisable()
    {
        timerEnabled = false;
        CancelInvoke("UpdateEventTimer");
    }

    private void UpdateEventTimer()
    {
        // When no time remains, the pane sets deleteMe and destroys its own game object.
        TimeSpan timeRemaining = TimeUtils.GetTimeRemainning(campaign.skuEvent.endDate);

        eventCampaignTimerTxt.text = Localization.Instance.GetFormatedText("Campaign.EndsIn", "Countdown", TimeUtils.TimeRemainingToTKFormat(timeRemaining));
		if (timeRemaining.Ticks <= 0)
        {
            deleteMe = true;
            Destroy(gameObject);
        }
    }

    public void SetCampaign(CampaignData campaign)
    {
        this.campaign = campaign;

        campaignTitleTxt.text = campaign.CampaignName;
        // Position in the campaign definition list plus one: the third definition shows 3, and a
        // definition not in the list (IndexOf -1) shows 0.
        campaignNumberTxt.text = (DataAsset.Instance.def.campaigns.IndexOf(campaign.campaignDef) + 1).ToString();

        adventureCampaignObj.SetActive(!campaign.IsEvent);
        eventCampaignObj.SetActive(campaign.IsEvent);
        glowObj.SetActive(campaign.IsEvent);

        // Dynamic campaigns draw a downloaded texture in dynamicImg, others use a sprite in
        // campaignImg, and the unused image is hidden.
        if (campaign.campaignDef.isDynamic)
        {
            campaignImg.gameObject.SetActive(false);
        }
        else
        {
            dynamicImg.gameObject.SetActive(false);
        }

        if (campaign.skuEvent != null && !timerEnabled)
        {
            timerEnabled = true;
            InvokeRepeating("UpdateEventTimer", 0.0f, 1.0f);
        }

        UpdateUnlock();
    }

    private void PlayUnlockAnimation()
    {
        unlockedAnimator.SetInteger("State", 1);
    }

    public void UnlockAnimationFinished()
    {
        campaign.hasUnlockBeenSeen = true;

        UpdateUnlock();
    }

    /// <summary>
    /// Locked shows the locked image, hides the chests and arms the popup with a title and the
    /// locked reason. Unlocked but unseen keeps the locked look and a non-interactive button until
    /// UnlockAnimationFinished marks it seen and reruns this. Unlocked and seen enables the button,
    /// the unlocked image and the chests.
    /// </summary>
    private void UpdateUnlock()
	{
		unlocked = campaign.IsCampaignUnlocked();
		popupDisplayer.active = (!unlocked);

		if(unlocked)
		{
			if (campaign.hasUnlockBeenSeen)
			{
				GetComponent<Button>().interactable = true;
				LoadImage(false);
				UpdateChests(false);
			}
			else {
				GetComponent<Button>().interactable = false;
				LoadImage(true);
				UpdateChests(true);
			}
		}
		else {
			GetComponent<Button>().interactable = false;
			LoadImage(true);
			UpdateChests(true);

			popupDisplayer.titleStr = Localization.Instance.GetText("Campaign.Locked\uFEFF");
            popupDisplayer.messageStr = campaign.GetLockedReason();
        }
	}

	/// <summary>
	/// Bronze, silver and gold follow chest availability on Normal, Hard and Extreme, and ruby
	/// shows only when the profile has a daily chest for this campaign ID; passing true hides all
	/// four.
	/// </summary>
	public void UpdateChests(bool locked)
	{
		if (locked == true)
		{
			bronzeChest.SetActive(false);
			silverChest.SetActive(false);
			goldChest.SetActive(false);
			rubyChest.SetActive(false);
			return;
		}

		bronzeChest.SetActive(campaign.IsChestAvailable(Difficulty.Normal));
		silverChest.SetActive(campaign.IsChestAvailable(Difficulty.Hard));
		goldChest.SetActive(campaign.IsChestAvailable(Difficulty.Extreme));

		DailyChest dailyChest = PlayerProfile.Instance.dailyChests.GetChestForCampaign((int)campaign.campaignID);
		if (dailyChest == null)
		{
			rubyChest.SetActive(false);
		}
		else {
			rubyChest.SetActive(true);
		}
	}

    public delegate void CampPaneClickedEventHandler(CampaignPane pane);
    public event CampPaneClickedEventHandler CampPaneClickedEvent;

    public void PaneClicked()
    {
        if (CampPaneClickedEvent != null)
        {
            CampPaneClickedEvent(this);
        }
    }

    /// <summary>
    /// Shared by every pane, so each image key is fetched once and reused for CACHE_TIME_MINUTES, 4
    /// * 60 = 240 minutes.
    /// </summary>
    static Cache cache = new PromiseCache();
    static float CACHE_TIME_MINUTES = 4 * 60;

    private void LoadImage(bool locked)
    {
        if (campaign.campaignDef.isDynamic)
        {
            if (locked == true)
            {
                LoadSKUImage(((DynamicCampaignAsset)campaign.campaignDef).LockedIcon, "Locked");
            }
            else {
                LoadSKUImage(((DynamicCampaignAsset)campaign.campaignDef).Icon, "Unlocked");
            }
        }
        else {
            if (locked == true)
            {
                campaignImg.sprite = campaign.campaignDef.GetLockedIconSprite();
            }
            else {
                campaignImg.sprite = campaign.campaignDef.GetIconSprite();
            }
        }
    }

    /// <summary>
    /// The cache key joins the campaign name and the state label, so a campaign named X that is
    /// locked uses campaignImg-X-Locked and its locked and unlocked icons are cached apart. A null
    /// URL returns before the spinner shows.
    /// </summary>
    void LoadSKUImage(string imgURL, string lockedCacheKey)
    {
        if (imgURL == null)
        {
            return;
        }

        dynamicImgSpinner.SetActive(true);

        LocalStorageBackedHttpDataLoader loader = new LocalStorageBackedHttpDataLoader(imgURL, GameController.Instance.StartCoroutine)
            .SetUp();

        string cacheKey = string.Format("campaignImg-{0}-{1}", campaign.CampaignName, lockedCacheKey);

        // The empty rejection handler lets the chained Then run after either outcome, so the
        // spinner hides on failure too and dynamicImg keeps its previous texture.
        cache.Get(cacheKey, CACHE_TIME_MINUTES, loader).Then((object bytes) =>
        {
            // LoadImage resizes this 1x1 texture to the size of the decoded image.
            Texture2D tex2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            tex2D.LoadImage((byte[])bytes);
            dynamicImg.texture = tex2D;
        }, (Exception reason) =>
        {
        }).Then(() =>
        {
            dynamicImgSpinner.SetActive(false);
        });
    }
}
