/*
 * An SKUEvent from rewardEvents with two bracket lists; both start empty, and each Has method is
 * true only once its list holds a bracket.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SKURewardEvent : SKUEvent
{
	public List<SKUEventRewardBracket> milestoneRewards = new List<SKUEventRewardBracket>();
	public List<SKUEventRewardBracket> completeRewards = new List<SKUEventRewardBracket>();

	public bool HasMilestonesReward()
	{
		return milestoneRewards.Count > 0;
	}

	public bool HasCompletedReward()
	{
		return completeRewards.Count > 0;
	}
}
