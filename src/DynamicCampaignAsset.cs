using System.Collections.Generic;

public class DynamicCampaignAsset : CampaignAsset
{
	public int minKeeperLevel;
	public List<UnitCode> requiredHeroes = new List<UnitCode>();
	// Image URLs, loaded over HTTP by CampaignPane.
	public string Icon;
	public string LockedIcon;
}
