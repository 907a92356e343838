using System;

// Tables indexed by (int)Rarity.
public class EnchantingDef
{
	public int lordLevelsPerEnchanterLevel;
	public int maxEnchanterLevel;
	public int[] enchantCost;
	public int[] bonusPerEnchant;
	public int bonusPerEnchanterLevel;

	// The enchanter gains a level for every lordLevelsPerEnchanterLevel lord levels, from 1 up to
	// maxEnchanterLevel.
	public int GetEnchanterLevel(int lordLevel)
	{
		return Math.Clamp(1 + (lordLevel - 1) / lordLevelsPerEnchanterLevel, 1, maxEnchanterLevel);
	}

	// The next enchant costs the rarity's price times the enchant it reaches times the enchanter
	// level.
	public int GetCostToEnchantItem(int enchanterLevel, Rarity rarity, int enchantLevel)
	{
		return enchantCost[(int)rarity] * (enchantLevel + 1) * enchanterLevel;
	}

	// Every enchant adds the rarity's bonus plus bonusPerEnchanterLevel for each enchanter level
	// above 1.
	public int GetEnchantedBonusTotal(int enchanterLevel, Rarity rarity, int enchantLevel)
	{
		return enchantLevel * (bonusPerEnchant[(int)rarity] + bonusPerEnchanterLevel * (enchanterLevel - 1));
	}
}
