using System;

public class EnchantingDef
{
	public int GetEnchanterLevel(int lordLevel)
	{
		throw new NotImplementedException();
	}

	public int GetCostToEnchantItem(int enchanterLevel, Rarity rarity, int enchantLevel)
	{
		throw new NotImplementedException();
	}

	public int GetEnchantedBonusTotal(int enchanterLevel, Rarity rarity, int enchantLevel)
	{
		throw new NotImplementedException();
	}
}
