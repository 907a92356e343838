public enum SkillType
{
	Passive,
}
