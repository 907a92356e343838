/*
 * Describes one hit for the battle to resolve. It holds the main amount and damage type, flags for
 * crit, high resistance, counters and immunity, a heal for the attacker, and lists of extra bonus
 * and reflected entries. It does not override Apply, so applying it to a unit changes nothing, and
 * the battle reads its fields instead.
 */
using System.Collections.Generic;

public class BDamageEntry
{
	public int amount;
	public DamageType damageType;
}

public class BDealDamageCommand : BBaseCommand
{
	public BSkillModel skill;
	public int damageAmount;
	public DamageType damageType;
	public bool isCrit;
	public bool highResistance;
	public bool isDodgeCounter;
	public bool isCounter;
	public bool isImmuneToDamage;
	public int vampireHealToAttacker;
	public BUnitModel applyDamageToUnit;
	public BUnitModel attacker;
	public List<BDamageEntry> bonusDamage = new List<BDamageEntry>();
	public List<BDamageEntry> reflectDamage = new List<BDamageEntry>();

	public void AddBonusDamage(int amount, DamageType damageType)
	{
		bonusDamage.Add(new BDamageEntry { amount = amount, damageType = damageType });
	}

	public void AddReflectDamage(int amount, DamageType damageType)
	{
		reflectDamage.Add(new BDamageEntry { amount = amount, damageType = damageType });
	}
}
