using TMPro;
using UnityEngine;

/// <summary>
/// Shows one reward per item slot, its amount and name; the slots left over are hidden.
/// </summary>
public class BRewardItemsPanel : MonoBehaviour
{
	public TextMeshProUGUI[] itemTxts;

	public void DisplayRewards(LootSet lootSet)
	{
		for (int i = 0; i < itemTxts.Length; i++)
		{
			bool shown = i < lootSet.loot.Count;
			itemTxts[i].gameObject.SetActive(shown);
			if (shown)
			{
				itemTxts[i].text = lootSet.loot[i].GetDescription();
			}
		}
	}
}
