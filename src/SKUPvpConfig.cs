/*
 * PvP battle limits from the SKU settings' pvpConfig, kept in obscured types.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class SKUPvpConfig
{
	public ObscuredInt MaxBattles;
	public ObscuredInt RefreshBattleCost;
	public ObscuredFloat RefreshBattlesTime;
}
