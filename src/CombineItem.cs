/*
 * Something that can be combined: its display data, rarity, level and experience, sale value, and
 * the bonus multiplier it gives another combine item.
 */
using UnityEngine;

public interface CombineItem
{
	string Name { get; }
	Sprite Icon { get; }
	Rarity Rarity { get; }
	int MaxLevel { get; }
	int Level { get; set; }
	int Experience { get; set; }
	int SellValue { get; }
	int ClassType { get; }
	float GetBonusMultiplier(CombineItem combineItem);
}
