/*
 * Holds a player's saved progress for one campaign and answers availability and unlock questions
 * from it. campaignDef is not serialized and is set only by InitDataDef, so IsEvent, CampaignName,
 * IsCampaignUnlocked and GetLockedReason depend on that call having run. InitDataDef also
 * reconciles the saved adventure list with the definition, and the completion and chest queries
 * then aggregate over that list. Unlock checks combine the prerequisite campaign's Normal
 * completion, the player's keeper level and the status of required heroes, all read from the
 * PlayerProfile singleton. GetLockedReason turns the first unmet condition into localized text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;
using Secure;
using Newtonsoft.Json;

[Serializable]
public class CampaignData
{
    [NonSerialized]
    [XmlIgnore]
    [JsonIgnore]
    public CampaignAsset campaignDef = null;
    /// <summary>
    /// Not assigned in this class; IsAvailable treats null as an inactive event.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    [JsonIgnore]
    public SKUEvent skuEvent = null;

    /// <summary>
    /// Stays -1 until InitDataDef copies the definition's id.
    /// </summary>
    public ObscuredInt campaignID = -1;
    public bool hasUnlockBeenSeen = false;
    public string eventID;
    public ObscuredInt lastSelectedAdvID = -1;
    public List<AdventureData> adventureData;

    public CampaignData()
    {
    }

    public void InitDataDef(CampaignAsset campDef)
    {
        campaignDef = campDef;
        campaignID = campaignDef.id;

        // Campaign 1 is always available (see IsAvailable), so its unlock is marked as already
        // seen.
        if (campaignID == 1)
        {
            hasUnlockBeenSeen = true;
        }

        if (adventureData == null)
        {
            adventureData = new List<AdventureData>();
        }

        // Matches by adventure ID. An existing entry is refreshed in place, which keeps its
        // progress, and a definition with no entry gets a new one.
        foreach (AdventureDef advDef in campDef.adventures)
        {
            bool found = false;
            // Check to see if we already have an advData for this adv
            foreach (var advData in adventureData)
            {
                if (advData.adventureID == advDef.advId)
                {
                    advData.InitDataDef(advDef);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                AdventureData advData = new AdventureData();
                advData.InitDataDef(advDef);
                adventureData.Add(advData);
            }
        }

        // Remove adventures we dont have anymore
        List<AdventureData> advDataRemove = new List<AdventureData>();
        // Entries whose ID no longer appears in the definition are collected first and removed
        // after the loop, because removing from a List while enumerating it throws.
        foreach (var advData in adventureData)
        {
            bool found = false;
            // Check to see if we still have an adv def for this advData
            foreach (var advDef in campDef.adventures)
            {
                if (advData.adventureID == advDef.advId)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                advDataRemove.Add(advData);
            }
        }
        foreach (var remove in advDataRemove)
        {
            adventureData.Remove(remove);
        }
    }

    /// <summary>
    /// Clears per-mode progress but keeps the adventure entries. For campaign 1 the unlock flag
    /// stays false until InitDataDef runs again.
    /// </summary>
    public void WipeCampaign()
    {
        lastSelectedAdvID = -1;
        hasUnlockBeenSeen = false;
        foreach (AdventureData advData in adventureData)
        {
            advData.ResetModeData();
        }
    }

    [XmlIgnore]
    [JsonIgnore]
    public bool IsEvent
    {
        get { return campaignDef.isEvent; }
    }

    [XmlIgnore]
    [JsonIgnore]
    public string CampaignName
    {
        get { return campaignDef.CampaignName; }
    }

    public bool IsAvailable()
    {
        // Every other campaign needs campaign 1 completed on Normal, and event campaigns also need
        // an active skuEvent.
        if (campaignID == 1)
        {
            return true;
        }
        else
        {
            if (!Secure.PlayerProfile.Instance.IsCampaignDifficultyComplete(1, Difficulty.Normal))
            {
                return false;
            }
        }

        if (IsEvent)
        {
            if (skuEvent != null)
            {
                return skuEvent.IsActive();
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    public bool IsCampaignUnlocked()
    {
        if (campaignDef.isDynamic)
        {
            // Dynamic campaigns add a minimum keeper level and required heroes to the prerequisite
            // check. The cast throws unless the definition really is a DynamicCampaignAsset.
            var campaignDefD = (DynamicCampaignAsset)campaignDef;

            bool meetsKeeperLevel = (int)Secure.PlayerProfile.Instance.lordLevel >= campaignDefD.minKeeperLevel;
            bool heroesAvailable = true;

            // Each required hero must be owned and have ActivityStatusType.None, and the first
            // missing or busy hero ends the loop. An empty list counts as available.
            foreach (UnitCode requiredHero in campaignDefD.requiredHeroes)
            {
                Hero hero = Secure.PlayerProfile.Instance.GetHero(requiredHero);
                
                if (hero != null)
                {
                    if (Secure.PlayerProfile.Instance.GetActivityStatus(hero) != ActivityStatusType.None)
                    {
                        heroesAvailable = false;
                        break;
                    }
                }
                else
                {
                    heroesAvailable = false;
                    break;
                }
            }

            return IsPreRequisiteComplete() &&  meetsKeeperLevel && heroesAvailable;
        }
        else
        {
            return IsPreRequisiteComplete();
        }
    }

    public bool IsPreRequisiteComplete()
    {
        // A preReqCampaignID below 1 means there is no prerequisite.
        if (campaignDef.preReqCampaignID < 1)
        {
            return true;
        }

        return Secure.PlayerProfile.Instance.IsCampaignDifficultyComplete(campaignDef.preReqCampaignID, Difficulty.Normal);
    }

    /// <summary>
    /// Gets the locked reason.
    /// </summary>
    /// <returns>The locked reason.</returns>
    public string GetLockedReason()
    {
        // Checks run in the same order as IsCampaignUnlocked's conditions, and the first failure
        // decides the message: prerequisite, then keeper level, then heroes.
        if (campaignDef.isDynamic)
        {
            var campaignDefD = (DynamicCampaignAsset)campaignDef;

            bool meetsPrereq = campaignDefD.preReqCampaignID < 1 ||
                               Secure.PlayerProfile.Instance.IsCampaignDifficultyComplete(campaignDefD.preReqCampaignID, Difficulty.Normal);
            
            if (!meetsPrereq)
            {
                CampaignData prereq = Secure.PlayerProfile.Instance.GetCampaign(campaignDef.preReqCampaignID);
                return Localization.Instance.GetFormatedText("Campaign.CompleteCampaignToUnlock", "CampaignName", prereq.CampaignName);
            }
            else if ((int)Secure.PlayerProfile.Instance.lordLevel < campaignDefD.minKeeperLevel)
            {
                return Localization.Instance.GetFormatedText("Campaign.UnlocksAtKeeperLevel", "KeeperLevel", campaignDefD.minKeeperLevel.ToString());
            }
            else
            {
                List<string> requiredHeroNames = new List<string>();

                bool heroNotFound = false;
                string heroInPlay = null;
                string heroOnHeroicMission = null;

                // Every required hero's display name is collected, owned or not, so the
                // missing-hero message lists the whole requirement. When several heroes share a
                // status, the one latest in the list is named.
                foreach (UnitCode requiredHero in campaignDefD.requiredHeroes)
                {
                    Hero hero = Secure.PlayerProfile.Instance.GetHero(requiredHero);
                    
                    if (hero != null)
                    {
                        var activityStatus = Secure.PlayerProfile.Instance.GetActivityStatus(hero);
                        
                        if (activityStatus == ActivityStatusType.TowerDefense)
                        {
                            heroInPlay = hero.Name;
                        }
                        else if (activityStatus == ActivityStatusType.HeroicMission)
                        {
                            heroOnHeroicMission = hero.Name;
                        }
                    }
                    else
                    {
                        heroNotFound = true;
                    }

                    requiredHeroNames.Add(DataAsset.Instance.def.GetUnit(requiredHero).UnitName);
                }

                // Missing heroes take precedence over a heroic mission, which takes precedence
                // over tower defense.
                if (heroNotFound)
                {
                    string requiredHeroes = Localization.Instance.GetText("PartyDlg.HeroesRequired");
            
                    // Names follow the localized prefix directly and are joined with commas,
                    // giving the prefix followed by A, B, C.
                    for (int i = 0; i < requiredHeroNames.Count; ++i)
                    {
                        if (i == 0)
                        {
                            requiredHeroes += requiredHeroNames[i];
                        }
                        else
                        {
                            requiredHeroes += ", " + requiredHeroNames[i];
                        }
                    }
                    return requiredHeroes;
                }
                else if (heroOnHeroicMission != null)
                {
                    return Localization.Instance.GetFormatedText("PartyDlg.HeroesOnHeroicMission", "HeroNames", heroOnHeroicMission);
                }
                else if (heroInPlay != null)
                {
                    return Localization.Instance.GetFormatedText("PartyDlg.HeroesDefendingTower", "HeroNames", heroInPlay);
                }
                else
                {
                    // Unlocalized fallback, used when none of the conditions above produced a
                    // message.
                    return "Campaign Locked";
                }
            }
        }
        else
        {
            // A non-dynamic campaign can only be locked by its prerequisite, so that message is
            // returned directly.
            CampaignData prereq = Secure.PlayerProfile.Instance.GetCampaign(campaignDef.preReqCampaignID);
            return Localization.Instance.GetFormatedText("Campaign.CompleteCampaignToUnlock", "CampaignName", prereq.CampaignName);
        }

    }

    /// <summary>
    /// An empty adventure list counts as complete.
    /// </summary>
    public bool IsCompleteOnDifficulty(Difficulty diff)
    {
        foreach (var ad in adventureData)
        {
            if (!ad.IsModeCompleted(diff))
            {
                return false;
            }
        }

        return true;
    }

    public bool IsChestAvailable(Difficulty mode)
    {
        // Returns true as soon as any adventure has a chest available in the given mode.
        foreach (var ad in adventureData)
        {
            if (ad.IsChestAvailable(mode))
            {
                return true;
            }
        }

        return false;
    }

}
