using System;

/// <summary>
/// How LootSet.Convert rolls random adventure loot: each item is one of the adventure drops (EnemyLootDropType:
/// gold, food, training points) of adventureLootAmount.
/// </summary>
public class LootSetConvertConfig
{
	public int adventureLootAmount = 100;

	public static LootSetConvertConfig CreateDailyTreasureChest()
	{
		return new LootSetConvertConfig { adventureLootAmount = 250 };
	}

	public LootDef RollAdventureLoot()
	{
		Array drops = Enum.GetValues(typeof(EnemyLootDropType));
		EnemyLootDropType drop = (EnemyLootDropType)drops.GetValue(UnityEngine.Random.Range(0, drops.Length));
		return new LootDef { type = LootType.Currency, amount = adventureLootAmount, currency = Enum.Parse<CurrencyType>(drop.ToString()) };
	}
}
