using Secure;
using Renromex.LiNK.DataModels;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#nullable enable

/// <summary>
/// Displays a scrolling list of guilds that user can join + search guilds to join
/// </summary>
/// <example>
///         GuildsMenu script allows user to:
///          1. filter guilds by 3 types; prestige, open to join, apply to join.
///          2. search for guild, then the guilds shown are filtered by these matches
/// </example>
public class GuildsMenu : Menu
{
    //Buttons
    public Button backBtn;
    public Button closeBtn;
    public Button createGuildBtn;
    public Button sortBtn;
    public TextMeshProUGUI sortBtnTxt;

    //Inputs
    public InputField searchInput;
    public Button goBtn;

    //Sorted guild list
    public GameObject content;
    public GameObject guildPanePrefab;
    public GameObject guildListSpinner;
    public GameObject noGuildsObj;

    //label displayed on the tile
    public TextMeshProUGUI lblTitle;
    public TextMeshProUGUI lblSearchGuilds;
    public TextMeshProUGUI lblGoBtn;
    public TextMeshProUGUI lblCreateGuildBtn;
    public TextMeshProUGUI lblEnterSearchPlaceholder;
    public TextMeshProUGUI noGuildsTxt;

    /// <summary>
    /// <value>
    /// Current guild filter type
    /// </value>
    /// </summary>
    GuildSortOption currSortOption;

    /// <summary>
    /// <value>
    /// List of times last synced that corresponds with enum GuildSortOption
    /// </value>
    /// </summary>
    List<DateTime> lastSyncTimeForSortOption = new List<DateTime>();
    /// <summary>
    /// Minimum gap, in minutes, between server syncs for the same sort option.
    /// </summary>
    static int minsUntilNextSync = 1;

    enum GuildSortOption
    {
        TopRanking = 0,
        OpenToJoin = 1,
        ApplyToJoin = 2,
        Max = 3,
    }

    void Awake()
    {
        Localization localization = Localization.Instance;
        lblTitle.text = localization.GetText("GuildsDlg.Title");
        lblSearchGuilds.text = localization.GetText("GuildsDlg.SearchGuilds");
        lblGoBtn.text = localization.GetText("GuildsDlg.GoBtn");
        lblCreateGuildBtn.text = localization.GetText("GuildsDlg.CreateGuildBtn");
        lblEnterSearchPlaceholder.text = localization.GetText("GuildsDlg.EnterSearch");
        noGuildsTxt.text = localization.GetText("GuildShop.Loading");


        backBtn.onClick.AddListener(BackClicked);
        closeBtn.onClick.AddListener(BackClicked);
        sortBtn.onClick.AddListener(SortClicked);
        goBtn.onClick.AddListener(SearchClicked);
        createGuildBtn.onClick.AddListener(CreateGuildClicked);

        //initialize last sync time for each sort option
        for (int i = 0; i < (int)GuildSortOption.Max; ++i)
        {
            // Seeded ten years back so the first check for every option always counts as past the
            // sync window.
            lastSyncTimeForSortOption.Add(DateTime.Now.AddYears(-10));
        }

        //Clear default guild entry
        foreach (Transform child in content.transform)
        {
            // Removes the placeholder pane left in the layout, so every child of content comes
            // from CreatePane and has its click handler.
            Destroy(child.gameObject);
        }
    }

    public override void BackClicked()
    {
        Close();
    }

    public void Close()
    {
        Hide();
    }

    public void Open()
    {
        Show();
        // Must run before DisplayGuilds because it can change currSortOption, which DisplayGuilds
        // reads.
        SetUserView(); //some options only display if you are in a guild (e.g. back, close buttons)
        DisplayGuilds(); //get remote values and display global guilds
    }

    void SetUserView()
    {
        if (PlayerProfile.Instance.guildData.guildID == null)
        {
            //User is not in a guild, so they should create a new guild or search for one
            createGuildBtn.gameObject.SetActive(true);
            backBtn.gameObject.SetActive(false);
            closeBtn.gameObject.SetActive(true);
            // Only set when the player has no guild; a guild member keeps whichever option was
            // last used, which starts as TopRanking.
            currSortOption = GuildSortOption.OpenToJoin; //quality of life feature -- default to open to join to show most relevant guilds
        }
        else
        {
            createGuildBtn.gameObject.SetActive(false);
            backBtn.gameObject.SetActive(true);
            closeBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Click event sorts guilds displayed by criteria
    /// </summary>
    void SortClicked()
    {
        // The typed search would no longer match the list being shown, so it is cleared.
        if (searchInput.text.Length > 0) //clear the search when user sorts differently
        {
            searchInput.text = string.Empty;
        }
        // Steps through TopRanking, OpenToJoin, ApplyToJoin and wraps at Max back to TopRanking.
        ++currSortOption;
        if (currSortOption == GuildSortOption.Max)
        {
            currSortOption = GuildSortOption.TopRanking;
        }
        DisplayGuilds();
    }

    /// <summary>
    /// Updates remote guild values, then displays guilds
    /// </summary>
    void DisplayGuilds()
    {
        guildListSpinner.SetActive(true);
        sortBtnTxt.text = getSortDescription();
        bool shouldGet = false;
        //check the time since the last sync for this sort option
        if (lastSyncTimeForSortOption[(int)currSortOption] + TimeSpan.FromMinutes(minsUntilNextSync) < TimeUtils.ServerTimeUTC)
        {
            shouldGet = true;
            lastSyncTimeForSortOption[(int)currSortOption] = TimeUtils.ServerTimeUTC;
        }
        
        //sort by Top Ranking (prestige)
        if (currSortOption == GuildSortOption.TopRanking)
        {
            GuildController.guildSystem.GetTop100Guilds(delegate (List<Guild>? guilds)
            {
                // The callback can arrive after the spinner object has been destroyed, so it is
                // checked first.
                if (guildListSpinner != null)
                {
                    guildListSpinner.SetActive(false);
                }
                if (guilds != null) //sort by prestige
                {
                    // Highest prestige first, so each list position gives the displayed rank.
                    guilds = guilds.OrderByDescending(o => o.prestige).ToList();
                }
                ListGuilds(guilds);
            });
        }
        else //sort by type (open to join, apply to join)
        {
            // Only OpenToJoin and ApplyToJoin reach here, so the else branch covers OpenToJoin.
            GuildStatus sortByType;
            if (currSortOption == GuildSortOption.ApplyToJoin)
            {
                sortByType = GuildStatus.ApplyToJoin;
            }
            else
            {
                sortByType = GuildStatus.OpenToJoin;
            }
            GuildController.guildSystem.ListGuilds(shouldGet, new List<GuildStatus> { sortByType }, false,  delegate (List<Guild>? guilds)
            {
                if (guildListSpinner != null)
                {
                    guildListSpinner.SetActive(false);
                }
                ListGuilds(guilds);
            });
        }
    }

    string getSortDescription()
    {
        string sortByTxt = Localization.Instance.GetText("GuildsDlg.SortBy");
        switch (currSortOption)
        {
            case GuildSortOption.TopRanking:
                return sortByTxt + "\n" + Localization.Instance.GetText("GuildsDlg.SortByTopRanking");
            case GuildSortOption.OpenToJoin:
                return sortByTxt + "\n" + Localization.Instance.GetText("GuildsDlg.SortByOpenToJoin");
            case GuildSortOption.ApplyToJoin:
                return sortByTxt + "\n" + Localization.Instance.GetText("GuildsDlg.SortByApplyToJoin");
            default:
                // Only reached if currSortOption is outside the three listed values.
                return sortByTxt + "\nundefined method";
        }
    }

    public void ListGuilds(List<Guild>? guilds)
    {
        // Hides all panes and shows the loading text before anything is shown again.
        ClearGuildList();
        //nothing to list
        if (guilds == null || guilds.Count == 0)
        {
            noGuildsTxt.text = Localization.Instance.GetText("GuildsDlg.NoGuildFound");
            return;
        }
        int i = 0;
        //Create entries on the list
        foreach (Guild guild in guilds)
        {
            //skip deleted and disabled guilds
            if (guild.status == GuildStatus.Deleted || guild.status == GuildStatus.Disabled)
            {
                // The index still advances for skipped guilds, so panes and ranks stay tied to
                // positions in the received list. For example, if the second guild is skipped, the
                // third is shown with rank 3.
                ++i;
                continue;
            }
            //Skip full guilds in my apply to join list
            if (currSortOption == GuildSortOption.ApplyToJoin && guild.numMembersPending >= Guild.maxPendingMembers)
            {
                ++i;
                continue;
            }
            GuildPane? pane;
            // Reuses a pane hidden by ClearGuildList when one exists at this index; otherwise a
            // new one is added at the end.
            if (i < content.transform.childCount)
            {
                pane = content.transform.GetChild(i).gameObject.GetComponent<GuildPane>();
                pane.gameObject.SetActive(true);
            }
            else //no guild pane objects currently ready to set - create more.
            {
                pane = CreatePane();
            }

            // Rank 0 is passed for the non-ranked views.
            pane.Init(guild, currSortOption == GuildSortOption.TopRanking ? (i + 1) : 0); //only pass rank if top ranking guilds
            ++i;
        }

        noGuildsObj.SetActive(false);
    }

    /// <summary>
    /// Constructs a new guild pane in scrolling list in guild menu.
    /// </summary>
    GuildPane CreatePane()
    {
        GameObject copyObj = Instantiate(guildPanePrefab);
        copyObj.transform.SetParent(content.transform, false);
        GuildPane pane = copyObj.GetComponent<GuildPane>();
        // Subscribed once, at creation, because panes are reused across listings instead of being
        // rebuilt.
        pane.GuildPaneClickedEvent += GuildPaneClicked;
        return pane;
    }


    public void ClearGuildList()
    {
        foreach (Transform pane in content.transform)
        {
            pane.gameObject.SetActive(false);
        }

        noGuildsObj.SetActive(true);
        noGuildsTxt.text = Localization.Instance.GetText("GuildShop.Loading"); //display loading while we wait for remote update
    }

    /// <summary>
    /// On click for guild pane - redirect user to view this guild using other guild menu dialog! If it is their own guild, just close instead.
    /// </summary>
    void GuildPaneClicked(GuildPane pane, Guild guild)
    {
        Guild? playersGuild = GuildController.guildSystem.GetGuildForID(PlayerProfile.Instance.guildData.guildID); //might be null if I'm not in one
        // Reference comparison: only the same Guild object handed out by guildSystem counts as the
        // player's own guild.
        if (playersGuild == guild)
        {
            Close();
        }
        else
        {
            Menus.Instance.otherGuildMenu.Open(guild);
        }
        
    }

    /// <summary>
    /// On click event: search guilds using input text fields.
    /// </summary>
    void SearchClicked()
    {
        string inputFilter = searchInput.text.Trim();
        //Build a name filter for each word of the input
        string[] filters = inputFilter.Split();
        string fullFilter = string.Empty;
        foreach (string filter in filters)
        {
            fullFilter += "name:" + filter + "~ ";
        }

        if (guildListSpinner != null)
        {
           // Hidden again in the search callback.
           guildListSpinner.SetActive(true);
        }

        GuildController.guildSystem.SearchGuilds(fullFilter, delegate (List<Guild>? guilds)
        {
            guildListSpinner.SetActive(false);
            ListGuilds(guilds);
        });
    }

    void CreateGuildClicked()
    {
        Menus.Instance.createGuildDialog.Open();
    }

    /// <summary>
    /// Go button active if we have 4 letters in our input.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        // Enabled only when the raw text, untrimmed and including spaces, has at least 4
        // characters.
        goBtn.interactable = searchInput.text.Length > 3;
    }
}
