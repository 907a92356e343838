using System;

public class GameConstantsDef
{
	public static GameConstantsDef Instance
	{
		get
		{
			throw new NotImplementedException();
		}
	}

	public float baseCritChance;
	public float resistanceCap;
	public float combineSameTypeBonus;
	public float combineBoosterBonus;
	// Indexed by (int)Rarity.
	public float[] heroicMissionHeroRarityTimeMod;

	public int GetMaxSellPrice(Rarity rarity)
	{
		throw new NotImplementedException();
	}
}
