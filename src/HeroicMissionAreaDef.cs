/*
 * One heroic mission area: its ID, names, loot type and the heroes it prefers, checked by
 * IsPreferredHero.
 */
using System.Collections.Generic;

public class HeroicMissionAreaDef
{
	public int uid;
	public string ItemName;
	public string locCode;
	public HeroicLootType lootType;
	public List<UnitCode> preferredHeroes = new List<UnitCode>();

	public bool IsPreferredHero(UnitCode unitCode)
	{
		return preferredHeroes.Contains(unitCode);
	}
}
