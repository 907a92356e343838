/*
 * Turns game actions such as enchanting, starting an exploration and ending one into named
 * analytics events and hands them to the Flurry SDK through Log. Every parameter is sent as a
 * string, so numbers and enums go through ToString.
 */
using System.Collections.Generic;

/// <summary>
/// Sends the game's analytics events to the analytics SDK.
/// </summary>
public class AnalyticsManager : Singleton<AnalyticsManager>
{
	public enum LootSources
	{
		DailyChest,
		BattleChest,
		HeroicMission,
		Shop,
	}

	public enum VideoRewardType
	{
		Interstitial,
	}

	public void EnchantItem(string itemName, string itemClass, int level, int enchantLevel, int cost)
	{
		Log("EnchantItem", new Dictionary<string, string>
		{
			{ "item", itemName },
			{ "class", itemClass },
			{ "level", level.ToString() },
			{ "enchantLevel", enchantLevel.ToString() },
			{ "cost", cost.ToString() },
		});
	}

	/// <summary>
	/// The hero must not be null, because its unitCode is read.
	/// </summary>
	public void StartExploring(string locCode, Hero hero, string lootType, int missionAreaId)
	{
		Log("StartExploring", new Dictionary<string, string>
		{
			{ "location", locCode },
			{ "hero", hero.unitCode.ToString() },
			{ "lootType", lootType },
			{ "missionArea", missionAreaId.ToString() },
		});
	}

	public void EndExploring(int missionAreaId, HeroicLootType lootType)
	{
		Log("EndExploring", new Dictionary<string, string>
		{
			{ "missionArea", missionAreaId.ToString() },
			{ "lootType", lootType.ToString() },
		});
	}

	void Log(string eventName, Dictionary<string, string> parameters)
	{
		SA_Singleton<FlurryUnity>.Instance.LogEvent(eventName, parameters);
	}
}
