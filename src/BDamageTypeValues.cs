// A value for each damage type a unit can resist (its resistances, or its penetration of them);
// fractions, 0.1 is 10%.
public class BDamageTypeValues : ResistDef
{
	public float GetRes(DamageType damageType)
	{
		return GetResistValue(damageType);
	}

	// AllResistances adds to every type; a negative value takes away.
	public void Add(DamageType damageType, float value)
	{
		switch (damageType)
		{
		case DamageType.Physical:
			physical += value;
			break;
		case DamageType.Fire:
			fire += value;
			break;
		case DamageType.Cold:
			cold += value;
			break;
		case DamageType.Lightning:
			lightning += value;
			break;
		case DamageType.Poison:
			poison += value;
			break;
		case DamageType.Shadow:
			shadow += value;
			break;
		case DamageType.Light:
			light += value;
			break;
		case DamageType.Stun:
			stun += value;
			break;
		case DamageType.AllResistances:
			for (DamageType type = DamageType.Physical; type <= DamageType.Stun; type++)
			{
				Add(type, value);
			}
			break;
		}
	}
}
