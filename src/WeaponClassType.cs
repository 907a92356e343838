// In the order WeaponClassTypeParser maps them.
public enum WeaponClassType
{
	OneHandedSlashing,
	TwoHandedSlashing,
	OneHandedHacking,
	TwoHandedHacking,
	OneHandedStabbing,
	TwoHandedStabbing,
	Bow,
	Wand,
	Staff,
	Fist,
}
