using System.Collections.Generic;
using UnityEngine;

public class CampaignAsset
{
	public int id;
	public string CampaignName;
	public bool isEvent;
	// An event campaign runs while an SKU event of this type is active.
	public SKUEventType eventType;
	public bool isDynamic;
	public int preReqCampaignID;
	public List<AdventureDef> adventures = new List<AdventureDef>();
	public Sprite icon;
	public Sprite lockedIcon;

	public Sprite GetIconSprite()
	{
		return icon;
	}

	public Sprite GetLockedIconSprite()
	{
		return lockedIcon;
	}
}
