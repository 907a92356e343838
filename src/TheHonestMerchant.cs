using System;

public class TheHonestMerchant
{
	public static void ApplyMultiplication(LootSet lootSet, float multiplier)
	{
		throw new NotImplementedException();
	}

	public static void ApplyPurchase(ShopItemDef item, LootSet lootSet)
	{
		throw new NotImplementedException();
	}
}
