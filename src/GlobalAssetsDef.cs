using UnityEngine;

public class GlobalAssetsDef
{
	// Indexed by (int)ArmorClassType.
	public Sprite[] armorTypeSprites;
	// Indexed by (int)CurrencyType.
	public Sprite[] currencySprites;
	// Indexed by (int)CombineMenuType, then by (int)Rarity.
	public Sprite[][] boosterSprites;

	public Sprite GetBoosterSprite(CombineMenuType combineType, Rarity rarity)
	{
		return boosterSprites[(int)combineType][(int)rarity];
	}
}
