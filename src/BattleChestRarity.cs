// Indexes HeroBattleData.battleChestCounts, which holds three entries, so the values are 0 to 2.
public enum BattleChestRarity
{
	Bronze,
	Silver,
	Gold,
}
