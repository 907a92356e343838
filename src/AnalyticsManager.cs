using System;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
	public enum LootSources
	{
		DailyChest,
	}

	public enum VideoRewardType
	{
		Interstitial,
	}

	public void EnchantItem(string itemName, string itemClass, int level, int enchantLevel, int cost)
	{
		throw new NotImplementedException();
	}

	public void StartExploring(string locCode, Hero hero, string lootType, int missionAreaId)
	{
		throw new NotImplementedException();
	}

	public void EndExploring(int missionAreaId, HeroicLootType lootType)
	{
		throw new NotImplementedException();
	}
}
