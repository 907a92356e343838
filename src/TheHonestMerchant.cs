using Secure;
using UnityEngine;

/// <summary>
/// Gives shop buyers what was shown: multiplied rewards are rounded to whole amounts and a purchase awards that
/// exact loot to the profile, whichever item paid for it.
/// </summary>
public class TheHonestMerchant
{
	public static void ApplyMultiplication(LootSet lootSet, float multiplier)
	{
		foreach (Loot reward in lootSet.loot)
		{
			reward.amount = Mathf.RoundToInt(reward.amount * multiplier);
		}
	}

	public static void ApplyPurchase(ShopItemDef item, LootSet lootSet)
	{
		foreach (Loot reward in lootSet.loot)
		{
			reward.Award(PlayerProfile.Instance);
		}
	}
}
