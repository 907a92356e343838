using System;

public class CraftingRecipeDef
{
	public int GetItemSellValue(int level, Rarity rarity)
	{
		throw new NotImplementedException();
	}
}
