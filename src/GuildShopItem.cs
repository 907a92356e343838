using System;

[Serializable]
public class GuildShopItem
{
	public string skuID;

	public void InitSkuDef(SKUGuildShopItem skuItem)
	{
		throw new NotImplementedException();
	}
}
