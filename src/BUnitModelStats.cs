using System;
using System.Collections.Generic;

public class BUnitModelStats
{
	public float attack;
	public float defense;
	public float maxHP;
	public float dodgeChance;
	public float nextTurnIncreasesDodgeChance;
	public float reduceEnemyDodgeChanceBonus;
	public float reduceTargetsDefenceOnAttackPercent;
	public int zeroDefenseCount;
	public float trueDamageChance;
	public float critChance;
	public float critDamageMultiplier;
	public int immuneToCritsCount;
	public int immuneToDamageCount;
	public int immuneToStunnedCount;
	public float receiveMoreDamagePercent;
	public float nextAttackReflectDamagePercent;
	public float extraHealHP;
	public float extraHealPercent;
	public float increaseMirrorImageHPPercent;
	public BDamageTypeValues penetration = new BDamageTypeValues();
	public BDamageTypeValues resistance = new BDamageTypeValues();
	public List<BUnitModelStatsBonusDamage> bonusDamageList = new List<BUnitModelStatsBonusDamage>();
	public List<BUnitModelStatsBonusDamage> bonusDamageForAttackType = new List<BUnitModelStatsBonusDamage>();
	public List<BUnitModelStatsReflect> reflectMeleeAttacks = new List<BUnitModelStatsReflect>();
	public List<BUnitModelStatsReflect> reflectAttacks = new List<BUnitModelStatsReflect>();
	public BSkillModel fireOfRebirthSkill;
	public float minFireOfRebirthDamage;
	public float maxFireOfRebirthDamage;

	public float CalcAttackerDamage(BSkillModel skill, float value, BUnitModel target, float increaseStunnedDamage, bool unknown)
	{
		throw new NotImplementedException();
	}

	public float CalcDefenderDamage(BUnitModel attacker, float value)
	{
		throw new NotImplementedException();
	}

	public bool IsHealingDisabled()
	{
		throw new NotImplementedException();
	}

	public float PopIncreasedDamageForAttack()
	{
		throw new NotImplementedException();
	}

	public List<BCounterDamage> GetCounterDamage(DamageType damageType)
	{
		throw new NotImplementedException();
	}

	public int GetCounterDamage()
	{
		throw new NotImplementedException();
	}

	public void AddIncDamageIfTargetHpLessThan(float hpPercent, float value)
	{
		throw new NotImplementedException();
	}
}
