using UnityEngine;

public class DamageTypeParser
{
	// Reads one damage type word from gear text, e.g. "fire" or "ice". Unknown text is logged and
	// gives Undefined.
	public static DamageType Parse(string text)
	{
		switch(text.Trim().ToLower())
		{
		case "physical":
		case "armor":
		case "armour":
			return DamageType.Physical;
		case "fire":
			return DamageType.Fire;
		case "ice":
		case "cold":
			return DamageType.Cold;
		case "lightning":
			return DamageType.Lightning;
		case "poison":
			return DamageType.Poison;
		case "shadow":
			return DamageType.Shadow;
		case "light":
			return DamageType.Light;
		case "stun":
			return DamageType.Stun;
		case "all":
			return DamageType.AllResistances;
		}
		Debug.LogError("Invalid damage type: " + text);
		return DamageType.Undefined;
	}

	// The localized name of the resistance against the type, e.g. "Fire Resistance" or "Armor".
	public static string FormatResistance(DamageType damageType)
	{
		return Localization.Instance.GetText("Enum.Resistance." + damageType);
	}
}
