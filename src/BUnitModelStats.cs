using System.Collections.Generic;

// A unit's battle stats: its base values (BUnitModel.Init), gear bonuses
// (BUnitModelGearStatsBuff) and what its commands add and take away. Chances and percents are
// fractions (0.1 is 10%); a count keeps its state on while above 0.
public class BUnitModelStats
{
	public float attack;
	public float defense;
	public float maxHP;
	public float initiative;
	public float dodgeChance;
	// One-shot bonus, spent by the next attack roll against the unit.
	public float nextTurnIncreasesDodgeChance;
	// Taken off the target's dodge chance when this unit attacks.
	public float reduceEnemyDodgeChanceBonus;
	public float reduceTargetsDefenceOnAttackPercent;
	public float trueDamageChance;
	public float critChance;
	public float critDamageMultiplier;
	public float receiveMoreDamagePercent;
	// One-shot: the next hit taken is partly reflected.
	public float nextAttackReflectDamagePercent;
	public float extraHealHP;
	public float extraHealPercent;
	public float increaseMirrorImageHPPercent;

	// Damage the unit deals with every skill, flat and percent. reduceDamagePercent is the debuff
	// that makes it deal less. Passive commands that list skills (increase damage, duration, bonus
	// health percent, dodge chance) are given to those skills by BUnitModel.FillAllSkills, as are
	// duration and bonus health percent that list none (all skills): their Apply leaves the unit
	// as it is.
	public float increaseDamage;
	public float increaseDamagePercent;
	public float reduceDamagePercent;
	public float increaseStunnedTargetDamage;
	// One-shot bonus for the next hit.
	public float nextAttackExtraDamage;
	public bool nextAttackExtraDamageIsPercent;
	// A bonus for the next increasedDamageAttackCount hits.
	public float increasedDamageForAttack;
	public int increasedDamageAttackCount;
	List<(float hpPercent, float value)> incDamageIfTargetHpLessThan = new List<(float hpPercent, float value)>();

	// Damage the unit takes: less in general, less once from the next hit, and more from an
	// attacker that found its weakness.
	public float reduceDamageReceivedPercent;
	public float reduceNextAttackDamagePercent;
	public Dictionary<BUnitModel, float> increasedDamageFromAttacker = new Dictionary<BUnitModel, float>();

	public int zeroDefenseCount;
	public int immuneToCritsCount;
	// Hits that do no damage; each hit spends one.
	public int immuneToDamageCount;
	public int immuneToStunnedCount;
	public int stunnedCount;
	// Enemies cannot pick the unit.
	public int untargetableCount;
	// Enemies that pick one unit must pick it.
	public int agroCount;
	public int disableHealCount;
	public int disableSoulSkillCount;

	public BDamageTypeValues penetration = new BDamageTypeValues();
	public BDamageTypeValues resistance = new BDamageTypeValues();
	// Extra damage added to every hit; Undefined takes the hit's type.
	public List<BUnitModelStatsBonusDamage> bonusDamageList = new List<BUnitModelStatsBonusDamage>();
	// Extra damage added to hits of that type.
	public List<BUnitModelStatsBonusDamage> bonusDamageForAttackType = new List<BUnitModelStatsBonusDamage>();
	public List<BUnitModelStatsReflect> reflectMeleeAttacks = new List<BUnitModelStatsReflect>();
	public List<BUnitModelStatsReflect> reflectAttacks = new List<BUnitModelStatsReflect>();

	// Counters by damage type, and the dodge counter: a hit of damage from min to max (plus the
	// bonus) dealt by dodgeCounterSkill when the unit dodges.
	public List<BCounterDamage> counterDamages = new List<BCounterDamage>();
	public BSkillModel dodgeCounterSkill;
	public int minDodgeCounterDamage;
	public int maxDodgeCounterDamage;
	public int dodgeCounterBonus;

	public BSkillModel fireOfRebirthSkill;
	public float minFireOfRebirthDamage;
	public float maxFireOfRebirthDamage;

	// From gear and passives, for the battle outside the skill rules.
	public float soulPowerAccumulation;
	public float initialSoulEnergy;
	public float fasterCooldowns;
	public int regenerationHP;
	public int regenerationTicks;
	public bool canCastHeal = true;
	public float increaseGold;
	public float increaseTrainingPoints;
	// Passive protections (BBonusHealthShieldCommand, BAutoReviveOnceCommand, BDefyDeathCommand): HP
	// lost before the unit's own, HP to come back with once, the chance to live on at 1 HP; and the
	// share taken off the defence reductions the unit suffers (BReduceReduceDefenseCommand).
	public int bonusHealthShield;
	public int autoReviveHP;
	public float defyDeathChance;
	public float reduceReduceDefensePercent;

	// The attacker's side of a hit: the flat bonuses are added to the skill's value, then the
	// percents scale it; a stunned target also takes the skill's increaseStunnedDamage factor.
	// useNextAttackBonus spends the one-shot next-attack bonus.
	public float CalcAttackerDamage(BSkillModel skill, float value, BUnitModel target, float increaseStunnedDamage, bool useNextAttackBonus)
	{
		float flat = increaseDamage + skill.stats.increaseDamage;
		float percent = increaseDamagePercent + skill.stats.increaseDamagePercent - reduceDamagePercent;
		foreach (var bonus in incDamageIfTargetHpLessThan)
		{
			if (target.HPPercent < bonus.hpPercent)
			{
				percent += bonus.value;
			}
		}
		if (target.IsStunned())
		{
			value *= increaseStunnedDamage;
			percent += increaseStunnedTargetDamage;
		}
		if (useNextAttackBonus && nextAttackExtraDamage != 0)
		{
			if (nextAttackExtraDamageIsPercent)
			{
				percent += nextAttackExtraDamage;
			}
			else
			{
				flat += nextAttackExtraDamage;
			}
			nextAttackExtraDamage = 0;
		}
		return (value + flat) * (1 + percent);
	}

	// The target's side of a hit; the one-shot reduction is spent here.
	public float CalcDefenderDamage(BUnitModel attacker, float value)
	{
		float percent = -reduceDamageReceivedPercent;
		float fromAttacker;
		if (increasedDamageFromAttacker.TryGetValue(attacker, out fromAttacker))
		{
			percent += fromAttacker;
		}
		value *= 1 + percent;
		if (reduceNextAttackDamagePercent > 0)
		{
			value *= 1 - reduceNextAttackDamagePercent;
			reduceNextAttackDamagePercent = 0;
		}
		return value;
	}

	public bool IsHealingDisabled()
	{
		return disableHealCount > 0;
	}

	// Spends one of the boosted hits; 0 when none is left.
	public float PopIncreasedDamageForAttack()
	{
		if (increasedDamageAttackCount <= 0)
		{
			return 0;
		}
		increasedDamageAttackCount--;
		return increasedDamageForAttack;
	}

	// The counters that answer this damage type (one that lists no type answers all), each with
	// its damage rolled now.
	public List<BCounterDamage> GetCounterDamage(DamageType damageType)
	{
		List<BCounterDamage> counters = counterDamages.FindAll(counter => counter.conditionDamageTypes.Count == 0 || counter.conditionDamageTypes.Contains(damageType));
		foreach (BCounterDamage counter in counters)
		{
			counter.damage = counter.skill.random.Range(counter.minDamage, counter.maxDamage + 1);
		}
		return counters;
	}

	// The dodge counter's damage, rolled now; 0 without one.
	public int GetCounterDamage()
	{
		if (dodgeCounterSkill == null)
		{
			return 0;
		}
		return dodgeCounterSkill.random.Range(minDodgeCounterDamage, maxDodgeCounterDamage + 1) + dodgeCounterBonus;
	}

	public void AddIncDamageIfTargetHpLessThan(float hpPercent, float value)
	{
		incDamageIfTargetHpLessThan.Add((hpPercent, value));
	}
}
