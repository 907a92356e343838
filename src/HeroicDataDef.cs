using System;

public class HeroicDataDef
{
	public HeroicLootDef GetHeroicLoot(HeroicLootType type)
	{
		throw new NotImplementedException();
	}

	public HeroicMissionAreaDef GetHeroicMissionArea(int areaId)
	{
		throw new NotImplementedException();
	}

	public HeroicMissionAreaDef GetRandomHeroicMissionAreaForType(HeroicLootType type)
	{
		throw new NotImplementedException();
	}
}
