/// <summary>
/// Pairs a skill code and level with the asset given at construction, which can only be read
/// afterwards.
/// </summary>
public class SkillLevelDef
{
	public SkillCode skillCode;
	public int level;
	SkillAsset skillAsset;

	public SkillLevelDef(SkillCode skillCode, int level, SkillAsset skillAsset)
	{
		this.skillCode = skillCode;
		this.level = level;
		this.skillAsset = skillAsset;
	}

	public SkillAsset SkillAsset
	{
		get
		{
			return skillAsset;
		}
	}
}
