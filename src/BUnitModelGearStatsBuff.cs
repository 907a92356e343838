// Puts a weapon's or armour set's bonuses into the unit's battle stats (its passive skills are
// made by BPassiveSkillModelBuilder). Enemy dodge chance is a change to the enemies' chance, so a
// negative one is a bonus for this unit; fortified makes the unit immune to crits; damage bonus
// percents add to hits of their type.
public class BUnitModelGearStatsBuff
{
	public static void AddPassiveEffects(BUnitModelStats stats, GearBonusEffects effects)
	{
		stats.initiative += effects.initiative;
		stats.critChance += effects.critChance;
		stats.critDamageMultiplier += effects.critMultiplier;
		stats.dodgeChance += effects.dodgeChance;
		stats.reduceEnemyDodgeChanceBonus -= effects.enemyDodgeChance;
		stats.soulPowerAccumulation += effects.soulPowerAccumulation;
		stats.initialSoulEnergy += effects.initialSoulEnergy;
		stats.fasterCooldowns += effects.skillFasterCooldowns;
		stats.maxHP += effects.health;
		stats.regenerationHP += effects.regenerationHP;
		stats.regenerationTicks += effects.regenerationTicks;
		stats.canCastHeal &= effects.canCastHeal;
		if (effects.fortified)
		{
			stats.immuneToCritsCount++;
		}
		foreach (DamageTypeBonus bonus in effects.resistances)
		{
			stats.resistance.Add(bonus.damageType, bonus.value);
		}
		foreach (DamageTypeBonus bonus in effects.penetration)
		{
			stats.penetration.Add(bonus.damageType, bonus.value);
		}
		foreach (DamageTypeBonus bonus in effects.damageTypeBonusPercents)
		{
			stats.bonusDamageForAttackType.Add(new BUnitModelStatsBonusDamage { amount = bonus.value, damageType = bonus.damageType, isPercent = true });
		}
	}
}
