using System;
using System.Collections.Generic;

public class SkillAsset
{
	public SkillCode skillCode;
	public string SkillName;
	public SkillType skillType;
	public SkillTrigger skillTrigger;
	public List<SkillApplyToGroup> applyTo = new List<SkillApplyToGroup>();
	public SkillSettings settings;

	public float GetStatBonus(int unitLevel, int skillLevel, SkillStatsType statType, bool partyOnly, bool unknown)
	{
		throw new NotImplementedException();
	}

	public float GetResistanceBonus(int unitLevel, int skillLevel, DamageType damageType, bool partyOnly)
	{
		throw new NotImplementedException();
	}

	public bool IsAOEAttack()
	{
		throw new NotImplementedException();
	}
}
