using System;

public class BUnitModelGearStatsBuff
{
	public static void AddPassiveEffects(BUnitModelStats stats, GearBonusEffects effects)
	{
		throw new NotImplementedException();
	}
}
