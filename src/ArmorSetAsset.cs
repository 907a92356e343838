using System.Collections.Generic;
using UnityEngine;

public class ArmorSetAsset
{
	public ArmorSetCode armorSetCode;
	public int minLevel;
	public int maxLevel;
	public string ArmorSetName;
	public string Description;
	public Sprite icon;
	public ArmorClassType armorClass;
	public Rarity rarity;
	public GearBonusEffects bonusEffects;
	public CraftingRecipeDef craftingRecipe;
	// Armour is a fraction (0.25 is 25%). Every stat grows by the same amount for each level
	// above 1.
	public float baseArmor;
	public float armorPerLevel;
	public float baseAttack;
	public float attackPerLevel;
	public float baseDefense;
	public float defensePerLevel;

	public float GetArmor(int level)
	{
		return baseArmor + armorPerLevel * (level - 1);
	}

	public int GetAttack(int level)
	{
		return Mathf.RoundToInt(baseAttack + attackPerLevel * (level - 1));
	}

	public int GetDefense(int level)
	{
		return Mathf.RoundToInt(baseDefense + defensePerLevel * (level - 1));
	}

	// The heroes (not monsters or defenses) whose armour class is this set's.
	public List<UnitAsset> GetHeroesEquippableBy()
	{
		return DataAsset.Instance.def.units.FindAll(unit => unit.unitType == UnitType.None && unit.armorClassType == armorClass);
	}
}
