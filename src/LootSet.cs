using System.Collections.Generic;

/// <summary>
/// A set of rewards. Random adventure loot stays a count of items until Convert rolls it.
/// </summary>
public class LootSet
{
	public List<Loot> loot = new List<Loot>();
	// What the caller says of the loot, a reward and its source for analytics; Convert passes both on to the new set.
	bool reward;
	AnalyticsManager.LootSources source;

	public LootSet(bool reward, AnalyticsManager.LootSources source)
	{
		this.reward = reward;
		this.source = source;
	}

	public List<LootDef> ConvertToLootDefs()
	{
		return loot.ConvertAll(item => item.ToDef());
	}

	public void AddRewardDefs(List<LootDef> defs)
	{
		foreach (LootDef def in defs)
		{
			loot.Add(def.ToLoot());
		}
	}

	public void AddGuildMarks(int amount)
	{
		loot.Add(new LootGuildMarks(amount));
	}

	public void AddRandomAdventureLoot(int count)
	{
		loot.Add(new LootRandomAdventure(count));
	}

	public void AddSoulStone(UnitCode unitCode)
	{
		loot.Add(new LootSoulStone(unitCode, 1));
	}

	/// <summary>
	/// A new set: this set's loot, each random adventure item rolled by the config, with rewards of the same kind
	/// added into one. This set is left as it was.
	/// </summary>
	public LootSet Convert(LootSetConvertConfig config)
	{
		List<LootDef> defs = new List<LootDef>();
		foreach (LootDef def in ConvertToLootDefs())
		{
			if (def.type != LootType.RandomAdventure)
			{
				defs.Add(def);
				continue;
			}
			for (int i = 0; i < def.amount; i++)
			{
				defs.Add(config.RollAdventureLoot());
			}
		}

		List<LootDef> merged = new List<LootDef>();
		foreach (LootDef def in defs)
		{
			LootDef same = merged.Find(other => other.IsSameKind(def));
			if (same != null)
			{
				same.amount += def.amount;
			}
			else
			{
				merged.Add(def);
			}
		}

		LootSet converted = new LootSet(reward, source);
		converted.AddRewardDefs(merged);
		return converted;
	}

	public bool HasLoot()
	{
		return loot.Count > 0;
	}
}
