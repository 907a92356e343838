using System;
using UnityEngine;

public class BRewardItemsPanel : MonoBehaviour
{
	public void DisplayRewards(LootSet lootSet)
	{
		throw new NotImplementedException();
	}
}
