/// <summary>
/// Declared states of a heroic mission, valued 0 to 3.
/// </summary>
public enum HeroicMissionStatus
{
	Unassigned,
	InProgress,
	ReadyForCollection,
	Collected,
}
