/// <summary>
/// None marks an empty weapon slot, which HasWeapon and StageDef.Write test for.
/// </summary>
public enum WeaponCode
{
	None,
	Longsword,
	EmberStaff,
	HuntingBow,
	OakWand,
}
