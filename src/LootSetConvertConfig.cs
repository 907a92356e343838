using System;

public class LootSetConvertConfig
{
	public static LootSetConvertConfig CreateDailyTreasureChest()
	{
		throw new NotImplementedException();
	}
}
