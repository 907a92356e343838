/// <summary>
/// Returns the scrollXP entry at a scroll type's numeric value.
/// </summary>
public class SkillScrollFormulaDef
{
	// Indexed by (int)SkillScrollType.
	public int[] scrollXP;

	public int GetScrollXP(SkillScrollType type)
	{
		return scrollXP[(int)type];
	}
}
