using System;

public class HeroicMissionAreaDef
{
	public int uid;
	public string ItemName;
	public string locCode;
	public HeroicLootType lootType;

	public bool IsPreferredHero(UnitCode unitCode)
	{
		throw new NotImplementedException();
	}
}
