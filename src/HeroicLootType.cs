// HeroicMissions casts 0 to 2 to the three daily mission types, so Small, Medium and Large are 0 to 2.
public enum HeroicLootType
{
	Small,
	Medium,
	Large,
	Mega,
}
