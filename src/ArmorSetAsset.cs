using System;
using System.Collections.Generic;
using UnityEngine;

public class ArmorSetAsset
{
	public int minLevel;
	public int maxLevel;
	public string ArmorSetName;
	public string Description;
	public Sprite icon;
	public ArmorClassType armorClass;
	public Rarity rarity;
	public GearBonusEffects bonusEffects;
	public CraftingRecipeDef craftingRecipe;

	public float GetArmor(int level)
	{
		throw new NotImplementedException();
	}

	public int GetAttack(int level)
	{
		throw new NotImplementedException();
	}

	public int GetDefense(int level)
	{
		throw new NotImplementedException();
	}

	public List<UnitAsset> GetHeroesEquippableBy()
	{
		throw new NotImplementedException();
	}
}
