public class GameConstantsDef
{
	// The constants of the game data (formulas.gameConstants).
	public static GameConstantsDef Instance
	{
		get
		{
			return DataAsset.Instance.def.formulas.gameConstants;
		}
	}

	public float baseCritChance;
	// A crit's damage factor before gear bonuses (BUnitModel.Init).
	public float baseCritDamageMultiplier;
	public float resistanceCap;
	public float combineSameTypeBonus;
	public float combineBoosterBonus;
	// Indexed by (int)Rarity.
	public float[] heroicMissionHeroRarityTimeMod;
	public int[] maxSellPrice;

	public int GetMaxSellPrice(Rarity rarity)
	{
		return maxSellPrice[(int)rarity];
	}
}
