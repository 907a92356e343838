using UnityEngine;

public class HeroicLootDef
{
	public HeroicLootType lootType;
	public int pointsToUnlock;
	// Minutes.
	public float timeToComplete;
	public float gemsToOpenPerMinute;
	public int lastMinuteCount;
	public float gemsToOpenPerLastMinutes;
	// How many random adventure items the mission brings back.
	public int lootCount;
	// The bonus chance of a soul stone of the hero when the area prefers that hero.
	public float preferredHeroSoulStoneChance;

	public LootSet GetReward(UnitCode forHero, bool preferredHero)
	{
		LootSet lootSet = new LootSet(true, AnalyticsManager.LootSources.HeroicMission);
		lootSet.AddRandomAdventureLoot(lootCount);
		if(forHero != UnitCode.None && preferredHero && Random.value < preferredHeroSoulStoneChance)
		{
			lootSet.AddSoulStone(forHero);
		}
		return lootSet;
	}
}
