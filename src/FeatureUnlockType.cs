/// <summary>
/// Feature kinds; FeatureUnlockedDialog builds its text key from the name.
/// </summary>
public enum FeatureUnlockType
{
	HeroicMissions,
}
