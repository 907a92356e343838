// The resistances a unit has; DamageTypeUtil.FromResType gives the matching DamageType (armor is Physical).
public enum ResistType
{
	armor,
	fire,
	cold,
	lightning,
	poison,
	shadow,
	light,
	stun,
}
