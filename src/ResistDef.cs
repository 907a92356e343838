// A unit's base resistances, as fractions (0.1 is 10%); physical is its armour.
public class ResistDef
{
	public float physical;
	public float fire;
	public float cold;
	public float lightning;
	public float poison;
	public float shadow;
	public float light;
	public float stun;

	public float GetResistValue(ResistType type)
	{
		return GetResistValue(DamageTypeUtil.FromResType(type));
	}

	// Types with no resistance of their own (true damage, undefined) give 0.
	public float GetResistValue(DamageType type)
	{
		switch(type)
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
}
