/// <summary>
/// Only Passive skills give SkillAsset's out-of-battle stat and resistance bonuses.
/// </summary>
public enum SkillType
{
	Passive,
	Active,
}
