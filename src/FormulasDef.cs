using System;
using System.Collections.Generic;

public class FormulasDef
{
	public GameConstantsDef gameConstants;
	public CombineDataDef combineData;
	public SkillScrollFormulaDef skillScroll;
	public EnemyLootDropFormulaDef enemyLootDrop;
	// Indexed by (int)BattleChestRarity.
	public List<BattleChestData> battleChests = new List<BattleChestData>();
	public int monsterLevelsPerSkillLevel;
	public int defenseLevelsPerSkillLevel;
	public int maxSkillLevel;
	public float attackPerLevelDifference;
	public float maxLevelDifferenceMod;
	public float attackDefenseFactor;
	public float maxAttackDefenseMod;

	public BattleChestData GetBattleChestData(BattleChestRarity rarity)
	{
		return battleChests[(int)rarity];
	}

	// Monster and defense skills gain a level for every so many unit levels, from 1 up to
	// maxSkillLevel.
	public int GetMonsterSkillLevel(int level)
	{
		return Math.Clamp(1 + (level - 1) / monsterLevelsPerSkillLevel, 1, maxSkillLevel);
	}

	public int GetDefenseSkillLevel(int level)
	{
		return Math.Clamp(1 + (level - 1) / defenseLevelsPerSkillLevel, 1, maxSkillLevel);
	}

	// Each level the attacker is above the target adds attackPerLevelDifference to its attack
	// (each level below takes it away), up to maxLevelDifferenceMod either way.
	public float UpdateAttackerAttack(int attackerLevel, int targetLevel, float attack)
	{
		float mod = Math.Clamp((attackerLevel - targetLevel) * attackPerLevelDifference, -maxLevelDifferenceMod, maxLevelDifferenceMod);
		return attack * (1 + mod);
	}

	// The extra damage fraction from attack against defense: 0 when they are equal, more when the
	// attack is higher, less when the defense is, up to maxAttackDefenseMod either way.
	public float CalcAttackDefenseDamageMultiplier(float attack, float defense)
	{
		if(attack + defense <= 0)
		{
			return 0;
		}
		return Math.Clamp((attack - defense) / (attack + defense) * attackDefenseFactor, -maxAttackDefenseMod, maxAttackDefenseMod);
	}
}
