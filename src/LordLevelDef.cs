using System;

[Serializable]
public class LordLevelDef
{
	public int rewardFood;
	public int rewardTP;
	public int rewardSP;
}
