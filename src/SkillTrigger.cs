/// <summary>
/// Has a single value, None, held in SkillAsset.skillTrigger.
/// </summary>
public enum SkillTrigger
{
	None,
}
