// Indexes GameConstantsDef.heroicMissionHeroRarityTimeMod by value (HeroicMission.GetTimeToComplete).
public enum Rarity
{
	None,
}
