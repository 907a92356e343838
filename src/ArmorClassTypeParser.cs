/// <summary>
/// Gives an armour class's localised name, looked up under its enum name.
/// </summary>
public class ArmorClassTypeParser
{
	public static string ToString(ArmorClassType type)
	{
		return Localization.Instance.GetText("Enum.ArmorClassType." + type);
	}
}
