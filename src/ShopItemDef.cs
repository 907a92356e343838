using System;
using UnityEngine;

public class ShopItemDef
{
	public string uid;
	public LootSet lootSet;
	public Sprite image;
	public CurrencyType costCurrency;

	public string GetCostString()
	{
		throw new NotImplementedException();
	}

	public string GetDescriptionSpecial(LootSet lootSetToAward, LootSet baseLootSet, bool bonus, UnitCode unitCode)
	{
		throw new NotImplementedException();
	}
}
