using System;

public class HeroicLootDef
{
	public int pointsToUnlock;
	public float timeToComplete;
	public float gemsToOpenPerMinute;
	public int lastMinuteCount;
	public float gemsToOpenPerLastMinutes;

	public LootSet GetReward(UnitCode forHero, bool preferredHero)
	{
		throw new NotImplementedException();
	}
}
