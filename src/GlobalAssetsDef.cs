using System;
using UnityEngine;

public class GlobalAssetsDef
{
	// Indexed by (int)ArmorClassType.
	public Sprite[] armorTypeSprites;
	// Indexed by (int)CurrencyType.
	public Sprite[] currencySprites;

	public Sprite GetBoosterSprite(CombineMenuType combineType, Rarity rarity)
	{
		throw new NotImplementedException();
	}
}
