/*
 * A menu that shows a loot set under a title through its reward items panel.
 */
using TMPro;

public class RewardItemsDialog : Menu
{
	public TextMeshProUGUI titleTxt;
	public BRewardItemsPanel itemRewardsPanel;

	public void Open(LootSet lootSet, string title)
	{
		Show();
		titleTxt.text = title;
		itemRewardsPanel.DisplayRewards(lootSet);
	}
}
