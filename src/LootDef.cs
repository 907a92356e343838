using System;

public enum LootType
{
	Currency,
	GuildMarks,
	SoulStone,
	RandomAdventure,
}

/// <summary>
/// The saved form of a Loot: its kind, amount and what it is of.
/// </summary>
[Serializable]
public class LootDef
{
	public LootType type;
	public int amount;
	public CurrencyType currency;
	public UnitCode unitCode;

	public bool IsSameKind(LootDef other)
	{
		return type == other.type && currency == other.currency && unitCode == other.unitCode;
	}

	public Loot ToLoot()
	{
		switch (type)
		{
			case LootType.Currency:
				return new LootCurrency(currency, amount);
			case LootType.GuildMarks:
				return new LootGuildMarks(amount);
			case LootType.SoulStone:
				return new LootSoulStone(unitCode, amount);
			default:
				return new LootRandomAdventure(amount);
		}
	}
}
