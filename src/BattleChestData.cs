using System;

public class BattleChestData
{
	public int keyCost;

	public LootSet RollLoot()
	{
		throw new NotImplementedException();
	}
}
