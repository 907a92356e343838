// Indexes SkillScrollFormulaDef.scrollXP by value.
public enum SkillScrollType
{
	Small,
	Medium,
	Large,
}
