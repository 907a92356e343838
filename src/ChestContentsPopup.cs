/*
 * A popup that shows a chest's name and its loot set, and opens or closes by switching its own
 * game object on or off.
 */
using UnityEngine;
using TMPro;

public class ChestContentsPopup : MonoBehaviour
{
	public TextMeshProUGUI titleTxt;
	public BRewardItemsPanel itemRewardsPanel;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetContents(string chestName, LootSet lootSet)
	{
		titleTxt.text = chestName;
		itemRewardsPanel.DisplayRewards(lootSet);
	}
}
