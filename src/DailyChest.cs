/*
 * Represents one daily reward chest tied to a campaign, adventure, difficulty and hero. Its loot
 * lives in a runtime LootSet that is not serialized. The serialization hooks flatten it to
 * storedLoot before saving and rebuild it after loading, through both Unity's
 * ISerializationCallbackReceiver and the .NET OnSerializing and OnDeserialized attributes.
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
using Object = UnityEngine.Object;

[Serializable]
public class DailyChest : ISerializationCallbackReceiver
{
    [NonSerialized]
    [XmlIgnore]
    [JsonIgnore]
    public LootSet lootSet;

    public int campaignId = -1;
    public int adventureId = -1;
    public Difficulty mode;
    public UnitCode unitCode = UnitCode.Fighter;
    public List<LootDef> storedLoot;

    public DailyChest()
    {
    }

    [System.Runtime.Serialization.OnSerializing]
    void CallOnBeforeSerialize(System.Runtime.Serialization.StreamingContext context)
    {
        OnBeforeSerialize();
    }

    [System.Runtime.Serialization.OnDeserialized]
    void CallOnAfterDeserialize(System.Runtime.Serialization.StreamingContext context)
    {
        OnAfterDeserialize();
    }

    public void OnBeforeSerialize()
    {
        // A null loot set is replaced by an empty one so storedLoot is always written.
        if (lootSet == null)
        {
            lootSet = new LootSet(true, AnalyticsManager.LootSources.DailyChest);
        }

        storedLoot = lootSet.ConvertToLootDefs();
    }

    public void OnAfterDeserialize()
    {
        lootSet = new LootSet(true, AnalyticsManager.LootSources.DailyChest);

        lootSet.AddRewardDefs(storedLoot);
    }

    public void CheckLoot()
    {
        if (PlayerProfile.Instance.guildData.IsInGuild())
        {
            bool found = false;
            foreach (var loot in lootSet.loot)
            {
                if (loot is LootGuildMarks)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // A guild member's chest gets 10 guild marks only when it has none yet, such as
                // one rolled before the player joined a guild.
                lootSet.AddGuildMarks(10);
            }
        }
    }

    public void RollLoot(AdventureDef adventureDef, Difficulty difficulty, PlayerProfile profile)
    {
        // Builds 3 random adventure loot entries, a soul stone for unitCode and, for guild
        // members, 10 guild marks, then converts them with the daily treasure chest settings.
        LootSet advLootSet = new LootSet(true, AnalyticsManager.LootSources.DailyChest);

        advLootSet.AddRandomAdventureLoot(3);
        advLootSet.AddSoulStone(unitCode);

        if (profile.guildData.IsInGuild())
        {
            advLootSet.AddGuildMarks(10);
        }

        lootSet = advLootSet.Convert(LootSetConvertConfig.CreateDailyTreasureChest());
    }
}
