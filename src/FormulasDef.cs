using System;

public class FormulasDef
{
	public GameConstantsDef gameConstants;
	public CombineDataDef combineData;
	public SkillScrollFormulaDef skillScroll;

	public BattleChestData GetBattleChestData(BattleChestRarity rarity)
	{
		throw new NotImplementedException();
	}

	public int GetMonsterSkillLevel(int level)
	{
		throw new NotImplementedException();
	}

	public int GetDefenseSkillLevel(int level)
	{
		throw new NotImplementedException();
	}

	public float UpdateAttackerAttack(int attackerLevel, int targetLevel, float attack)
	{
		throw new NotImplementedException();
	}

	public float CalcAttackDefenseDamageMultiplier(float attack, float defense)
	{
		throw new NotImplementedException();
	}
}
