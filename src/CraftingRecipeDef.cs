// Crafting numbers of an item, monster or defense.
public class CraftingRecipeDef
{
	public int sellValue;
	public int sellValuePerLevel;

	// The level 1 value grows by sellValuePerLevel for each level above 1 and is multiplied by the
	// rarity's rank (Common 1, Rare 2, ...).
	public int GetItemSellValue(int level, Rarity rarity)
	{
		return (sellValue + sellValuePerLevel * (level - 1)) * (int)rarity;
	}
}
