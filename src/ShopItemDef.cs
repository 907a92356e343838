using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ShopItemDef
{
	public string uid;
	public LootSet lootSet;
	public Sprite image;
	public CurrencyType costCurrency;
	public float cost;

	/// <summary>
	/// App-store prices in dollars and cents, such as "$4.99"; currency prices as grouped whole numbers.
	/// </summary>
	public string GetCostString()
	{
		if (costCurrency == CurrencyType.USD)
		{
			return "$" + cost.ToString("0.00", CultureInfo.InvariantCulture);
		}
		return cost.ToString("N0");
	}

	/// <summary>
	/// One line per reward awarded; with a bonus, a reward above its base amount also shows the extra. An offer
	/// for a hero starts with the hero's name.
	/// </summary>
	public string GetDescriptionSpecial(LootSet lootSetToAward, LootSet baseLootSet, bool bonus, UnitCode unitCode)
	{
		List<string> lines = new List<string>();
		if (unitCode != UnitCode.None)
		{
			lines.Add(HeroTypeR.GetString(unitCode));
		}
		foreach (Loot reward in lootSetToAward.loot)
		{
			string line = reward.GetDescription();
			Loot baseReward = baseLootSet.loot.Find(item => item.ToDef().IsSameKind(reward.ToDef()));
			if (bonus && baseReward != null && reward.amount > baseReward.amount)
			{
				line += " " + Localization.Instance.GetFormatedText("ShopItemDlg.Bonus", "Bonus", (reward.amount - baseReward.amount).ToString("N0"));
			}
			lines.Add(line);
		}
		return string.Join("\n", lines);
	}
}
