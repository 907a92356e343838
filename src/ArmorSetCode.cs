/// <summary>
/// Codes for the armour sets, with None as the zero value.
/// </summary>
public enum ArmorSetCode
{
	None,
	KnightPlate,
	MageRobes,
	RangerLeathers,
}
