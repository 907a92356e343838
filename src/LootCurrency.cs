/*
 * A currency reward: named by the localized "Currency." key plus the enum name, awarded by adding
 * the amount to the profile, and saved as a Currency LootDef.
 */
using Secure;

public class LootCurrency : Loot
{
	public CurrencyType currency;

	public LootCurrency(CurrencyType currency, int amount)
	{
		this.currency = currency;
		this.amount = amount;
	}

	public override string GetName()
	{
		return Localization.Instance.GetText("Currency." + currency);
	}

	public override void Award(PlayerProfile profile)
	{
		profile.AddCurrency(amount, currency);
	}

	public override LootDef ToDef()
	{
		return new LootDef { type = LootType.Currency, amount = amount, currency = currency };
	}
}
