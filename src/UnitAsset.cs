using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitAsset
{
	public UnitCode unitCode;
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
	public ResistDef resist;
	public WeaponClassType weaponClassType;
	public ArmorClassType armorClassType;
	public CraftingRecipeDef craftingRecipe;
	public List<SkillAsset> skills = new List<SkillAsset>();

	public SkillAsset GetSkill(SkillCode skillCode)
	{
		throw new NotImplementedException();
	}

	public float GetAttack(int level)
	{
		throw new NotImplementedException();
	}

	public float GetDefense(int level)
	{
		throw new NotImplementedException();
	}

	public int GetMaxHP(int level)
	{
		throw new NotImplementedException();
	}
}
