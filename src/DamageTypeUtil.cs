/// <summary>
/// Converts a resistance type to its damage type and gives a damage type's localized name. Any
/// resist type not listed in the switch falls back to Physical. The name is looked up under
/// "Enum.DamageType." plus the enum name.
/// </summary>
public class DamageTypeUtil
{
	public static DamageType FromResType(ResistType resType)
	{
		switch(resType)
		{
		case ResistType.fire:
			return DamageType.Fire;
		case ResistType.cold:
			return DamageType.Cold;
		case ResistType.lightning:
			return DamageType.Lightning;
		case ResistType.poison:
			return DamageType.Poison;
		case ResistType.shadow:
			return DamageType.Shadow;
		case ResistType.light:
			return DamageType.Light;
		case ResistType.stun:
			return DamageType.Stun;
		}
		return DamageType.Physical;
	}

	// The localized name of the damage type, e.g. "Fire".
	public static string DamageTypeToString(DamageType damageType)
	{
		return Localization.Instance.GetText("Enum.DamageType." + damageType);
	}
}
