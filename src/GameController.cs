using System;
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public static void RedirectToShop(CurrencyType currencyType)
	{
		throw new NotImplementedException();
	}
}
