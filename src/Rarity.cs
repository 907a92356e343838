// Indexes GameConstantsDef.heroicMissionHeroRarityTimeMod and the other per-rarity tables by value.
public enum Rarity
{
	None,
	Common,
	Rare,
	Epic,
	Legendary,
}
