/// <summary>
/// Picks SkillSettings' x, y or z; None picks none and yields 0.
/// </summary>
public enum SkillSettingType
{
	None,
	X,
	Y,
	Z,
}
