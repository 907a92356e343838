using System.Collections.Generic;

// A counter a unit answers hits of the listed damage types with (BDamageTypeCounterCommand);
// damage is rolled from minDamage to maxDamage each time the counter is asked for.
public class BCounterDamage
{
	public BSkillModel skill;
	public int minDamage;
	public int maxDamage;
	public List<DamageType> conditionDamageTypes;
	public DamageType damageType;
	public int damage;
}
