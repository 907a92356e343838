using System;
using System.Collections.Generic;
using UnityEngine;

public class CampaignAsset
{
	public int id;
	public string CampaignName;
	public bool isEvent;
	public bool isDynamic;
	public int preReqCampaignID;
	public List<AdventureDef> adventures = new List<AdventureDef>();

	public Sprite GetIconSprite()
	{
		throw new NotImplementedException();
	}

	public Sprite GetLockedIconSprite()
	{
		throw new NotImplementedException();
	}
}
