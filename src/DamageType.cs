// Undefined comes first so an effect with no damage type set reads as Undefined.
public enum DamageType
{
	Undefined,
	Physical,
	Fire,
	Cold,
	Lightning,
	Poison,
	Shadow,
	Light,
	Stun,
	TrueDamage,
	AllResistances,
}
