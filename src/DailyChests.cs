/*
 * Manages the list of daily chests, rebuilt at most once per reset time. InitDefault or Validate
 * must bind the profile first, since Update and DistributeChests read it. When server time passes
 * dailyChestResetTime, Update rebuilds the list from the player's completed content, moves the
 * reset to the next midnight and saves the profile. The lookup and claim methods scan the list in
 * order and act on the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;
using Secure;
using Newtonsoft.Json;

[Serializable]
public class DailyChests
{
    [NonSerialized]
    [JsonIgnore]
    private PlayerProfile profile;

    public List<DailyChest> dailyChests;
    public DateTime dailyChestResetTime = DateTime.MinValue;

    public DailyChests()
    {
    }

    public void InitDefault(DataAsset data, PlayerProfile profile)
    {   
        this.profile = profile;
        // A fresh profile has no chests until the first midnight passes.
        dailyChestResetTime = TimeUtils.GetNextMidnightDateTime();
        dailyChests = new List<DailyChest>();
    }

    public void Validate(DataAsset data, PlayerProfile profile)
    {
        this.profile = profile;

        // DateTime.MinValue marks a reset time that was never set.
        if (dailyChestResetTime == DateTime.MinValue)
        {
            dailyChestResetTime = TimeUtils.GetNextMidnightDateTime();
        }

        if (dailyChests == null)
        {
            dailyChests = new List<DailyChest>();
        }

        foreach (var chest in dailyChests)
        {
            // Chests loaded without loot are rerolled for their stored adventure and mode.
            if (chest.lootSet == null || chest.lootSet.loot.Count == 0)
            {
                var advDef = data.def.GetAdventure(chest.adventureId);
                chest.RollLoot(advDef, chest.mode, profile);
            }
        }

    }

    private void DistributeChests()
    {
        dailyChests.Clear();

        foreach (var camp in profile.validCampaignData)
        {
            // Event campaigns never get a chest; every other campaign gets at most one, and only
            // when some adventure is completed on Normal.
            if (camp.IsEvent)
            {
                continue;
            }

            List<AdventureData> validAdventures = new List<AdventureData>();
            foreach (var adv in camp.adventureData)
            {
                if (adv.IsModeCompleted(Difficulty.Normal))
                {
                    validAdventures.Add(adv);
                }
            }

            if (validAdventures.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so every index of the
                // list can be picked.
                AdventureData rolledAdventure = validAdventures[UnityEngine.Random.Range(0, validAdventures.Count)];
                
                // Normal is always a candidate, and Hard and Extreme join only when this adventure
                // is completed on them. Each candidate is equally likely.
                List<Difficulty> modes = new List<Difficulty>();
                modes.Add(Difficulty.Normal);
                if (rolledAdventure.IsModeCompleted(Difficulty.Hard))
                {
                    modes.Add(Difficulty.Hard);
                }
                if (rolledAdventure.IsModeCompleted(Difficulty.Extreme))
                {
                    modes.Add(Difficulty.Extreme);
                }

                Difficulty rolledMode = modes[UnityEngine.Random.Range(0, modes.Count)];

                DailyChest chest = new DailyChest();
                chest.campaignId = camp.campaignID;
                chest.adventureId = rolledAdventure.adventureID;
                chest.mode = rolledMode;
                // The hero whose soul stone is granted is drawn from all of the player's heroes.
                chest.unitCode = profile.heroes[UnityEngine.Random.Range(0, profile.heroes.Count)].unitCode;
                chest.RollLoot(rolledAdventure.adventureDef, rolledMode, profile);
                dailyChests.Add(chest);
            }

        }
    }

    public void Update()
    {
        if (TimeUtils.ServerTimeUTC > dailyChestResetTime)
        {
            DistributeChests();
            dailyChestResetTime = TimeUtils.GetNextMidnightDateTime();

            profile.Save();
        }
    }

    public DailyChest GetChestForCampaign(int campaignId)
    {
        foreach (var chest in dailyChests)
        {
            if (chest.campaignId == campaignId)
            {
                return chest;
            }
        }

        return null;
    }

    public DailyChest GetChestForAdventure(int adventureId)
    {
        foreach (var chest in dailyChests)
        {
            if (chest.adventureId == adventureId)
            {
                return chest;
            }
        }

        return null;
    }

    public DailyChest GetChestForMode(int adventureId, Difficulty mode)
    {
        foreach (var chest in dailyChests)
        {
            // Stops at the first chest for the adventure, so a different mode returns null without
            // checking later chests.
            if (chest.adventureId == adventureId)
            {
                if (chest.mode == mode)
                {
                    return chest;
                }
                else
                {
                    return null;
                }
            }
        }

        return null;
    }

    public void ClaimChest(int adventureId, Difficulty mode)
    {
        foreach (var chest in dailyChests)
        {
            if (chest.adventureId == adventureId && chest.mode == mode)
            {
                // Returning right after Remove ends the enumeration before the changed list is
                // read again.
                dailyChests.Remove(chest);
                return;
            }
        }

        Debug.LogWarning("Claim Chest called but no chest found for passed in adventureId and mode");
    }

    public void DEBUGRefreshDailyQuests()
    {
        DistributeChests();
    }
}
