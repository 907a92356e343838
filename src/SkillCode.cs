public enum SkillCode
{
}
