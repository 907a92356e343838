/*
 * Soul-stone loot for one hero: GetName fills the localized Loot.SoulStone text with the hero
 * name, Award adds amount to the profile, and ToDef keeps unitCode and amount.
 */
using Secure;

public class LootSoulStone : Loot
{
	public UnitCode unitCode;

	public LootSoulStone(UnitCode unitCode, int amount)
	{
		this.unitCode = unitCode;
		this.amount = amount;
	}

	public override string GetName()
	{
		return Localization.Instance.GetFormatedText("Loot.SoulStone", "Hero", HeroTypeR.GetString(unitCode));
	}

	public override void Award(PlayerProfile profile)
	{
		profile.AddSoulStones(unitCode, amount);
	}

	public override LootDef ToDef()
	{
		return new LootDef { type = LootType.SoulStone, amount = amount, unitCode = unitCode };
	}
}
