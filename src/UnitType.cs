/// <summary>
/// Classifies a unit in UnitAsset.unitType; None is the default value.
/// </summary>
public enum UnitType
{
	None,
	Monster,
	Defense,
}
