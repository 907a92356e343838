public class BattleChestData
{
	public int keyCost;
	// How many random adventure items the chest holds.
	public int lootCount;

	public LootSet RollLoot()
	{
		LootSet lootSet = new LootSet(true, AnalyticsManager.LootSources.BattleChest);
		lootSet.AddRandomAdventureLoot(lootCount);
		return lootSet;
	}
}
