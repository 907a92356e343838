/*
 * Gives a unit a counter against hits of the listed damage types. Each apply adds a BCounterDamage
 * carrying the skill, damage range and damage type, so counters stack. The condition list is
 * stored by reference, so a later change to that list changes the counter too.
 */
using System.Collections.Generic;

public class BDamageTypeCounterCommand : BBaseCommand
{
	public BSkillModel skill;
	public int minDamage;
	public int maxDamage;
	public List<DamageType> conditionDamageTypes;
	public DamageType damageType;

	public void Init(BSkillModel skill, int minDamage, int maxDamage, List<DamageType> conditionDamageTypes, DamageType damageType)
	{
		this.skill = skill;
		this.minDamage = minDamage;
		this.maxDamage = maxDamage;
		this.conditionDamageTypes = conditionDamageTypes;
		this.damageType = damageType;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.counterDamages.Add(new BCounterDamage { skill = skill, minDamage = minDamage, maxDamage = maxDamage, conditionDamageTypes = conditionDamageTypes, damageType = damageType });
	}
}
