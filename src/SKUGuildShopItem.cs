/*
 * A serializable guild shop entry that holds only its id.
 */
using System;

[Serializable]
public class SKUGuildShopItem
{
	public string id;
}
