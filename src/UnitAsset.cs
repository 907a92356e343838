/*
 * Defines a unit from game data: art, rarity, role, gear classes, skills and stats. Attack,
 * defence and max HP grow linearly with level, while HP arrives as text that is split into a base
 * and a per-level step after JSON deserialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using UnityEngine;

public class UnitAsset
{
	public UnitCode unitCode;
	// None for heroes.
	public UnitType unitType;
	public string UnitName;
	public string Description;
	public Sprite icon;
	public Sprite smallIcon;
	public Rarity rarity;
	public RoleType roleType;
	public int maxLevel;
	public float initiative;
	public float dodgeChance;
	public float goldMult;
	public ResistDef resist = new ResistDef();
	public WeaponClassType weaponClassType;
	public ArmorClassType armorClassType;
	public CraftingRecipeDef craftingRecipe;
	public List<SkillAsset> skills = new List<SkillAsset>();
	public float baseAttack;
	public float attackPerLevel;
	public float baseDefense;
	public float defensePerLevel;
	// Written in the data as a formula such as "120 + 12x" (ParseUtil.ParseHP).
	[JsonProperty("hp")]
	string hpFormula;
	int baseHP;
	float hpPerLevel;

	/// <summary>
	/// Runs once the serializer has set hpFormula; ParseHP fills baseHP and hpPerLevel, which
	/// otherwise stay 0.
	/// </summary>
	[OnDeserialized]
	void ReadHP(StreamingContext context)
	{
		ParseUtil.ParseHP(hpFormula, ref baseHP, ref hpPerLevel);
	}

	/// <summary>
	/// Null when the unit has no skill with that code.
	/// </summary>
	public SkillAsset GetSkill(SkillCode skillCode)
	{
		return skills.Find(skill => skill.skillCode == skillCode);
	}

	// Stats grow by the same amount for every level above 1.
	public float GetAttack(int level)
	{
		return baseAttack + attackPerLevel * (level - 1);
	}

	public float GetDefense(int level)
	{
		return baseDefense + defensePerLevel * (level - 1);
	}

	public int GetMaxHP(int level)
	{
		// Rounded to the nearest int: base 100, 2.5 per level, level 2 gives 102.5, rounded to
		// 102.
		return Mathf.RoundToInt(baseHP + hpPerLevel * (level - 1));
	}
}
