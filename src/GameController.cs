using System;
using Secure;
using UnityEngine;

/// <summary>
/// The game's controller object: hosts coroutines for objects that are not behaviours and runs the
/// profile's Update once a frame.
/// </summary>
public class GameController : NKSingleton<GameController>
{
	private void Update()
	{
		if (PlayerProfile.Instantiated)
		{
			PlayerProfile.Instance.Update();
		}
	}

	/// <summary>
	/// Opens the shop on the tab named after the currency the player lacks; a currency without a
	/// tab (USD) opens nothing.
	/// </summary>
	public static void RedirectToShop(CurrencyType currencyType)
	{
		ShopTab tab;
		if (Enum.TryParse(currencyType.ToString(), out tab))
		{
			Menus.Instance.shopItemMenu.Open(tab);
		}
	}
}
