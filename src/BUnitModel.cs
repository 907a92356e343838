using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A unit in battle, made from its TeamMemberDef (Init); its passives are set up by
// BPassiveSkillModelBuilder, then FillAllSkills makes the skills it can use.
public class BUnitModel
{
	public BCombatModel CombatModel;
	public UnitCode unitCode;
	public BUnitModelStats stats = new BUnitModelStats();
	public int level;
	public int hp;
	public BUnitTurnModel turn = new BUnitTurnModel();
	public BTeamModel team;
	public List<BSkillModel> passiveSkills = new List<BSkillModel>();
	// The skills the unit uses in battle; a skill's activateIndex is its place here.
	public List<BSkillModel> skills = new List<BSkillModel>();
	public TeamMemberDef teamMember;

	public BRandom random
	{
		get { return CombatModel.random; }
	}

	public int maxHP
	{
		get { return Mathf.CeilToInt(stats.maxHP); }
	}

	public float HPPercent
	{
		get { return maxHP > 0 ? (float)hp / maxHP : 0; }
	}

	// Base stats from the data at the def's level; the armour set adds its attack, defence and
	// armour, the weapon its damage as bonus damage of the types its bonuses name (the hit's own
	// type when they name none). Gear bonuses and passives come later (BPassiveSkillModelBuilder).
	// A stage lists monsters and defenses without skills: they get all of theirs at the skill level
	// of their unit level, as Unit.SetMonsterDefenceSkillLevels gives them.
	public void Init(BTeamModel team, TeamMemberDef def)
	{
		this.team = team;
		CombatModel = team.CombatModel;
		UnitAsset asset = DataAsset.Instance.def.GetUnit(def.unitCode);
		teamMember = def.skills.Count == 0 && asset.unitType != UnitType.None ? WithLevelSkills(def, asset) : def;
		unitCode = def.unitCode;
		level = def.level;

		stats.attack = asset.GetAttack(level);
		stats.defense = asset.GetDefense(level);
		stats.maxHP = asset.GetMaxHP(level);
		stats.initiative = asset.initiative;
		stats.dodgeChance = asset.dodgeChance;
		stats.critChance = GameConstantsDef.Instance.baseCritChance;
		stats.critDamageMultiplier = GameConstantsDef.Instance.baseCritDamageMultiplier;
		for (DamageType type = DamageType.Physical; type <= DamageType.Stun; type++)
		{
			stats.resistance.Add(type, asset.resist.GetResistValue(type));
		}
		if (def.HasArmorSet())
		{
			stats.attack += def.armorSet.GetAttackTotal();
			stats.defense += def.armorSet.GetDefenceTotal();
			stats.resistance.physical += def.armorSet.GetArmor();
		}
		if (def.HasWeapon())
		{
			List<DamageType> types = def.weapon.weaponDef.bonusEffects.damageTypes;
			float damage = def.weapon.weaponDef.GetDamage(def.weapon.level);
			if (types.Count == 0)
			{
				stats.bonusDamageList.Add(new BUnitModelStatsBonusDamage { amount = damage, damageType = DamageType.Undefined, isPercent = false });
			}
			foreach (DamageType type in types)
			{
				stats.bonusDamageList.Add(new BUnitModelStatsBonusDamage { amount = damage / types.Count, damageType = type, isPercent = false });
			}
		}
		hp = def.hp > 0 ? Mathf.Min(def.hp, maxHP) : maxHP;
	}

	static TeamMemberDef WithLevelSkills(TeamMemberDef def, UnitAsset asset)
	{
		TeamMemberDef copy = new TeamMemberDef();
		copy.unitCode = def.unitCode;
		copy.level = def.level;
		copy.hp = def.hp;
		copy.row = def.row;
		copy.column = def.column;
		copy.weapon = def.weapon;
		copy.armorSet = def.armorSet;
		FormulasDef formulas = DataAsset.Instance.def.formulas;
		int skillLevel = asset.unitType == UnitType.Monster ? formulas.GetMonsterSkillLevel(def.level) : formulas.GetDefenseSkillLevel(def.level);
		foreach (SkillAsset skill in asset.skills)
		{
			copy.skills.Add(new SkillLevelDef(skill.skillCode, skillLevel, skill));
		}
		return copy;
	}

	public bool IsStunned()
	{
		return stats.stunnedCount > 0;
	}

	public bool IsAlive()
	{
		return hp > 0;
	}

	// Runs once all passives are in. Makes a model for each learned active skill and each attack
	// skill the gear grants (at level 5, as gear passives), then gives every skill what the
	// passives add to listed skills: duration, bonus health and damage for the skills they list
	// (all skills when they list none), dodge chance for the skills they list (with none listed it
	// is the unit's own dodge chance).
	public void FillAllSkills()
	{
		foreach (SkillLevelDef skillLevel in teamMember.skills)
		{
			if (skillLevel.SkillAsset.skillType != SkillType.Passive && skillLevel.level > 0)
			{
				AddSkill(skillLevel.SkillAsset, skillLevel.level);
			}
		}
		if (teamMember.HasWeapon())
		{
			AddGearSkills(teamMember.weapon.weaponDef.bonusEffects);
		}
		if (teamMember.HasArmorSet())
		{
			AddGearSkills(teamMember.armorSet.armorDef.bonusEffects);
		}

		foreach (BSkillModel skill in skills)
		{
			foreach (BBaseCommand cmd in turn.passiveCommands)
			{
				if (cmd is BIncreaseDurationCommand duration && ForSkill(duration.applyToSkills, skill, true))
				{
					skill.stats.increaseDuration += duration.amount;
				}
				else if (cmd is BIncreaseBonusHealthPercentCommand bonusHealth && ForSkill(bonusHealth.skills, skill, true))
				{
					skill.stats.increaseBonusHealthPercent += bonusHealth.percent;
				}
				else if (cmd is BIncreaseDodgeChanceCommand dodge && ForSkill(dodge.skills, skill, false))
				{
					skill.stats.increaseDodgeChance += dodge.amount;
				}
				else if (cmd is BIncreaseDamageCommand damage && ForSkill(damage.applyToSkills, skill, false))
				{
					if (damage.isPercent)
					{
						skill.stats.increaseDamagePercent += damage.amount;
					}
					else
					{
						skill.stats.increaseDamage += damage.amount;
					}
				}
			}
		}
	}

	static bool ForSkill(List<SkillCode> listed, BSkillModel skill, bool noneListedMeansAll)
	{
		if (listed == null || listed.Count == 0)
		{
			return noneListedMeansAll;
		}
		return listed.Contains(skill.SkillCode);
	}

	void AddGearSkills(GearBonusEffects effects)
	{
		foreach (SkillCode skillCode in effects.attackSkills)
		{
			AddSkill(DataAsset.Instance.def.GetSkill(skillCode), 5);
		}
	}

	void AddSkill(SkillAsset skillAsset, int skillLevel)
	{
		BSkillModel skill = new BSkillModel();
		skill.Init(this, skillAsset, skillLevel);
		skill.activateIndex = skills.Count;
		skills.Add(skill);
	}

	// Attack against defence at the two levels (FormulasDef), then the unit's resistance.
	public float CalcDamage(float damage, int attackerLevel, int targetLevel, float attack, float defense, DamageType damageType, out bool highResistance, float penetration)
	{
		FormulasDef formulas = DataAsset.Instance.def.formulas;
		float levelAttack = formulas.UpdateAttackerAttack(attackerLevel, targetLevel, attack);
		damage *= 1 + formulas.CalcAttackDefenseDamageMultiplier(levelAttack, defense);
		return CalcRes(damage, damageType, out highResistance, penetration);
	}

	// The resistance to the type, at most the resistance cap, takes its share off the damage;
	// penetration lowers a resistance down to 0 at most, and a negative one adds damage. What is
	// still at the cap after penetration counts as high.
	public float CalcRes(float damage, DamageType damageType, out bool highResistance, float penetration)
	{
		float cap = GameConstantsDef.Instance.resistanceCap;
		float res = Mathf.Min(stats.resistance.GetRes(damageType), cap);
		if (res > 0)
		{
			res = Mathf.Max(0, res - penetration);
		}
		highResistance = res >= cap;
		return damage * (1 - res);
	}

	// The first skill effect with this op, in the passives first, then the skills.
	public bool GetSkillWithOp(EffectModelOp op, out BSkillModel skill, out SkillApplyToGroup applyGroup, out EffectModelDef effect)
	{
		foreach (BSkillModel model in passiveSkills.Concat(skills))
		{
			foreach (SkillApplyToGroup group in model.skillAsset.applyTo)
			{
				effect = group.effects.Find(e => e.op == op);
				if (effect != null)
				{
					skill = model;
					applyGroup = group;
					return true;
				}
			}
		}
		skill = null;
		applyGroup = null;
		effect = null;
		return false;
	}
}
