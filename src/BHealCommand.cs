/*
 * Heals a flat amount unless healing is disabled, capped at max HP: with hp 90, max 100 and amount
 * 25, the unit ends at 100.
 */
using UnityEngine;

public class BHealCommand : BBaseCommand
{
	public BSkillModel skill;
	public int amount;

	public void Init(BSkillModel skill, int amount)
	{
		this.skill = skill;
		this.amount = amount;
	}

	public override void Apply(BUnitModel unit)
	{
		if (!unit.stats.IsHealingDisabled())
		{
			unit.hp = Mathf.Min(unit.maxHP, unit.hp + amount);
		}
	}
}
