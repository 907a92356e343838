/*
 * Boss portal limits read from the SKU settings' bossPortalConfig section.
 */
using System;

[Serializable]
public class SKUBossPortalConfig
{
	public int MaxAttacks;
	public int RefreshAttackCost;
	public float RefreshAttacksTime;
}
