using System;
using System.Collections.Generic;

public class LootSet
{
	public List<Loot> loot = new List<Loot>();

	public LootSet(bool unknown, AnalyticsManager.LootSources source)
	{
		throw new NotImplementedException();
	}

	public List<LootDef> ConvertToLootDefs()
	{
		throw new NotImplementedException();
	}

	public void AddRewardDefs(List<LootDef> defs)
	{
		throw new NotImplementedException();
	}

	public void AddGuildMarks(int amount)
	{
		throw new NotImplementedException();
	}

	public void AddRandomAdventureLoot(int count)
	{
		throw new NotImplementedException();
	}

	public void AddSoulStone(UnitCode unitCode)
	{
		throw new NotImplementedException();
	}

	public LootSet Convert(LootSetConvertConfig config)
	{
		throw new NotImplementedException();
	}

	public bool HasLoot()
	{
		return loot.Count > 0;
	}
}
