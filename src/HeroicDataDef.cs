/*
 * Heroic mission loot kinds and areas from the game data, with lookups by loot type, by area ID,
 * or for a random area of a loot type.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroicDataDef
{
	public List<HeroicLootDef> loot = new List<HeroicLootDef>();
	public List<HeroicMissionAreaDef> areas = new List<HeroicMissionAreaDef>();

	public HeroicLootDef GetHeroicLoot(HeroicLootType type)
	{
		return loot.Find(def => def.lootType == type);
	}

	public HeroicMissionAreaDef GetHeroicMissionArea(int areaId)
	{
		return areas.Find(area => area.uid == areaId);
	}

	public HeroicMissionAreaDef GetRandomHeroicMissionAreaForType(HeroicLootType type)
	{
		List<HeroicMissionAreaDef> forType = areas.FindAll(area => area.lootType == type);
		// Picks uniformly, since integer Random.Range excludes its upper bound: with 3 areas the
		// index is 0 to 2. Needs at least one area of the type.
		return forType[Random.Range(0, forType.Count)];
	}
}
