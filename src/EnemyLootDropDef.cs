/*
 * Holds serializable loot-drop tuning. RollDropType adds the chances cumulatively against one
 * uniform roll and falls back to the last entry if they sum below the roll. RollQty grows with
 * monster level cubed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[Serializable]
public class EnemyLootDropChanceDef {
	public EnemyLootDropType type;
	public float chance;
}

[Serializable]
public class EnemyLootDropFormulaDef {
	public List<EnemyLootDropChanceDef> dropChance;

	public float displayDuration;
	public float flashDuration;

	public EnemyLootDropType RollDropType() {
		var roll = UnityEngine.Random.Range(0f, 1f);
		var start = 0f;
		foreach(var range in dropChance) {
			start += range.chance;
			if (roll < start) {
				return range.type;
			}
		}
		return dropChance[dropChance.Count-1].type;
	}

	public int RollQty(EnemyLootDropType dropType, int monsterLevel, float monsterGoldMult) {
		if (dropType == EnemyLootDropType.Gold) {
			// Level 4 with multiplier 1 gives ceil(sqrt(64/4)) = 4 gold.
			return Mathf.CeilToInt(Mathf.Sqrt(Mathf.Pow(monsterLevel, 3) * monsterGoldMult / 4f));
		} else {
			return Mathf.CeilToInt(Mathf.Sqrt(Mathf.Pow(monsterLevel, 3) / 5f));
		}
	}
}
