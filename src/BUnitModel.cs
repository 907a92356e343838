using System;
using System.Collections.Generic;

public class BUnitModel
{
	public BCombatModel CombatModel;
	public UnitCode unitCode;
	public BUnitModelStats stats = new BUnitModelStats();
	public int level;
	public float HPPercent;
	public int maxHP;
	public BUnitTurnModel turn = new BUnitTurnModel();
	public BTeamModel team;
	public List<BSkillModel> passiveSkills = new List<BSkillModel>();
	public BRandom random;
	public TeamMemberDef teamMember;

	public bool IsStunned()
	{
		throw new NotImplementedException();
	}

	public bool IsAlive()
	{
		throw new NotImplementedException();
	}

	public void FillAllSkills()
	{
		throw new NotImplementedException();
	}

	public float CalcDamage(float damage, int attackerLevel, int targetLevel, float attack, float defense, DamageType damageType, out bool highResistance, float penetration)
	{
		throw new NotImplementedException();
	}

	public float CalcRes(float damage, DamageType damageType, out bool highResistance, float penetration)
	{
		throw new NotImplementedException();
	}

	public bool GetSkillWithOp(EffectModelOp op, out BSkillModel skill, out SkillApplyToGroup applyGroup, out EffectModelDef effect)
	{
		throw new NotImplementedException();
	}
}
