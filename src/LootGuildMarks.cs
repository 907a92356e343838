/*
 * A guild marks reward: named by a fixed localization key, awarded to the profile's hero battle
 * data, and saved as a GuildMarks LootDef.
 */
using Secure;

public class LootGuildMarks : Loot
{
	public LootGuildMarks(int amount)
	{
		this.amount = amount;
	}

	public override string GetName()
	{
		return Localization.Instance.GetText("Loot.GuildMarks");
	}

	public override void Award(PlayerProfile profile)
	{
		profile.heroBattleData.AddGuildMarks(amount);
	}

	public override LootDef ToDef()
	{
		return new LootDef { type = LootType.GuildMarks, amount = amount };
	}
}
