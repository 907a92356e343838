using System;
using Newtonsoft.Json;

/// <summary>
/// The player's saved record of one guild shop item, matched to the SKU item by skuID.
/// </summary>
[Serializable]
public class GuildShopItem
{
	public string skuID;

	// The SKU definition is not saved; it is linked again each time the record is looked up.
	[NonSerialized, JsonIgnore]
	private SKUGuildShopItem skuItem;

	public void InitSkuDef(SKUGuildShopItem skuItem)
	{
		this.skuItem = skuItem;
	}
}
