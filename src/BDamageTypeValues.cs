// A value for each damage type a unit can resist (its resistances, or its penetration of them);
// fractions, 0.1 is 10%.
public class BDamageTypeValues
{
	public float physical;
	public float fire;
	public float cold;
	public float lightning;
	public float poison;
	public float shadow;
	public float light;
	public float stun;

	// True damage and undefined types have none.
	public float GetRes(DamageType damageType)
	{
		switch (damageType)
		{
		case DamageType.Physical:
			return physical;
		case DamageType.Fire:
			return fire;
		case DamageType.Cold:
			return cold;
		case DamageType.Lightning:
			return lightning;
		case DamageType.Poison:
			return poison;
		case DamageType.Shadow:
			return shadow;
		case DamageType.Light:
			return light;
		case DamageType.Stun:
			return stun;
		}
		return 0;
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
