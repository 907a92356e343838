/// <summary>
/// Kinds of activity status, with None as the default zero value.
/// </summary>
public enum ActivityStatusType
{
	None,
	TowerDefense,
	HeroicMission,
}
