using System.Collections.Generic;

public class BReduceSkillCooldownsCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;
	public List<SkillCode> skills;

	public void Init(float amount, bool isPercent, List<SkillCode> skills)
	{
		this.amount = amount;
		this.isPercent = isPercent;
		this.skills = skills;
	}
}
