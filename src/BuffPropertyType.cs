/// <summary>
/// Picks which of four properties a buff works on.
/// </summary>
public enum BuffPropertyType
{
	Health,
	Damage,
	ArmorPercent,
	CritChance,
}
