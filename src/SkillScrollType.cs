public enum SkillScrollType
{
}
