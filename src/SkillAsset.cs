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

	// What a passive skill adds to a stat outside battle: the flat values of its matching effects
	// that apply to the unit itself (Self or AllAllies groups) or, with partyOnly, to the whole
	// party (AllAllies groups), each at the middle of its roll range. Percent values, effects for
	// listed skills only and, unless withConditions, effects behind a condition are left out.
	public float GetStatBonus(int unitLevel, int skillLevel, SkillStatsType statType, bool partyOnly, bool withConditions)
	{
		EffectModelOp op = EffectModelOp.IncreaseAttack;
		switch(statType)
		{
		case SkillStatsType.IncDefense:
			op = EffectModelOp.IncreaseDefense;
			break;
		case SkillStatsType.IncHealth:
			op = EffectModelOp.IncreaseMaxHealth;
			break;
		case SkillStatsType.IncDamage:
			op = EffectModelOp.IncreaseDamage;
			break;
		}
		return Total(unitLevel, skillLevel, partyOnly, withConditions, effect => effect.op == op && !settings.GetIsPercent(effect.mainSkillSetting));
	}

	// The same for a resistance: single resistances of that type, all resistances, and armour
	// for Physical.
	public float GetResistanceBonus(int unitLevel, int skillLevel, DamageType damageType, bool partyOnly)
	{
		return Total(unitLevel, skillLevel, partyOnly, false, effect =>
			(effect.op == EffectModelOp.IncreaseSingleResistance && effect.damageType == damageType)
			|| effect.op == EffectModelOp.IncreaseAllResistances
			|| (effect.op == EffectModelOp.IncreaseArmor && damageType == DamageType.Physical));
	}

	float Total(int unitLevel, int skillLevel, bool partyOnly, bool withConditions, Func<EffectModelDef, bool> counts)
	{
		float total = 0;
		if(skillType != SkillType.Passive || skillLevel <= 0)
		{
			return total;
		}
		foreach(SkillApplyToGroup group in applyTo)
		{
			bool forUnit = group.selection == SelectionFilter.AllAllies || (!partyOnly && group.selection == SelectionFilter.Self);
			if(!forUnit || group.skills.Count > 0)
			{
				continue;
			}
			foreach(EffectModelDef effect in group.effects)
			{
				if(counts(effect) && (withConditions || effect.conditions.Count == 0))
				{
					total += (settings.MinRoll(effect.mainSkillSetting, unitLevel, skillLevel) + settings.MaxRoll(effect.mainSkillSetting, unitLevel, skillLevel)) / 2;
				}
			}
		}
		return total;
	}

	// An attack that hits every enemy at once cannot be dodged.
	public bool IsAOEAttack()
	{
		return applyTo.Exists(group => group.selection == SelectionFilter.AllEnemies);
	}
}
