using Secure;

/// <summary>
/// A count of adventure items not rolled yet; LootSet.Convert rolls them, and awarding rolls them as a plain
/// conversion would.
/// </summary>
public class LootRandomAdventure : Loot
{
	public LootRandomAdventure(int amount)
	{
		this.amount = amount;
	}

	public override string GetName()
	{
		return Localization.Instance.GetText("Loot.RandomAdventure");
	}

	public override void Award(PlayerProfile profile)
	{
		LootSetConvertConfig config = new LootSetConvertConfig();
		for (int i = 0; i < amount; i++)
		{
			config.RollAdventureLoot().ToLoot().Award(profile);
		}
	}

	public override LootDef ToDef()
	{
		return new LootDef { type = LootType.RandomAdventure, amount = amount };
	}
}
