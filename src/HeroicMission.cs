/*
 * Drives one heroic mission slot through its statuses. A slot goes from Unassigned to InProgress
 * when a hero is assigned, to ReadyForCollection when the finish time passes, and then to
 * Collected, or straight back to Unassigned if a daily reset happened while the hero was away.
 * InitDataDef must run first, because it sets the profile, the data and the loot and area
 * definitions that the other methods read. A local notification keyed by "HeroicMissions" plus the
 * loot type is scheduled at assignment, shortened when time is deducted, and cancelled in
 * FinishNow.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Renromex.Framework.Notifications;
using Renromex.Framework.Utils;
using Newtonsoft.Json;
using Secure;
using System;
using UnityEngine;

[Serializable]
public class HeroicMission : Collectable
{
	public delegate void HeroicMissionReadyForCollectionEventHandler();

	public HeroicMissionStatus status;

	/// <summary>
	/// Set by the daily reset while a hero is out, so that RewardCollected picks a new area instead
	/// of marking the slot Collected.
	/// </summary>
	public bool newDayRollOver;

	public HeroicLootType lootType;

	[NonSerialized]
	[JsonIgnore]
	public HeroicLootDef lootDef;

	public DateTime finishTime;

	public UnitCode heroAssigned;

	[NonSerialized]
	[JsonIgnore]
	public HeroicMissionAreaDef areaDef;

	public int missionAreaID = -1;

	[NonSerialized]
	[JsonIgnore]
	private PlayerProfile profile;

	[NonSerialized]
	[JsonIgnore]
	private DataAsset data;

	public HeroicMission()
	{
	}

	public void InitDataDef(DataAsset data, PlayerProfile profile)
	{
		this.profile = profile;
		this.data = data;
		lootDef = data.def.heroicData.GetHeroicLoot(lootType);
		areaDef = data.def.heroicData.GetHeroicMissionArea(missionAreaID);
		RefreshNotification();
	}

	/// <summary>
	/// Multiplies the loot's base minutes by a modifier picked by hero rarity. For example, 60
	/// minutes with a modifier of 0.5 gives 30 minutes.
	/// </summary>
	public TimeSpan GetTimeToComplete(Rarity heroRarity)
	{
		return TimeSpan.FromMinutes(lootDef.timeToComplete * DataAsset.Instance.def.formulas.gameConstants.heroicMissionHeroRarityTimeMod[(int)heroRarity]);
	}

	/// <summary>
	/// Only an Unassigned slot with no hero accepts a hero; otherwise a warning is logged and
	/// nothing changes.
	/// </summary>
	public void AssignHeroToMission(Hero hero)
	{
		if (status != HeroicMissionStatus.Unassigned)
		{
			Debug.LogWarning("Assigning a hero to a mission that is not status: Unassigned!");
			return;
		}
		if (heroAssigned != UnitCode.None)
		{
			Debug.LogWarning("Assigning a hero to a mission that already has a hero assigned!");
			return;
		}
		heroAssigned = hero.unitCode;
		finishTime = TimeUtils.ServerTimeUTC + GetTimeToComplete(hero.Rarity);
		status = HeroicMissionStatus.InProgress;
		CheckNotify();
		RefreshNotification(onClaim: true);
		if (areaDef != null && hero != null)
		{
			Singleton<AnalyticsManager>.singleton.StartExploring(areaDef.locCode, hero, areaDef.lootType.ToString(), missionAreaID);
		}
	}

	/// <summary>
	/// Schedules a notification only while the feature is unlocked and the mission is running. The
	/// remaining seconds must fit in an int, because the helper takes whole seconds.
	/// </summary>
	private void RefreshNotification(bool onClaim = false)
	{
		if (profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked && status == HeroicMissionStatus.InProgress)
		{
			double totalSeconds = GetTimeUntilCompletetion().TotalSeconds;
			if (totalSeconds > 0.0 && totalSeconds < int.MaxValue)
			{
				string formatedText = Localization.Instance.GetFormatedText("HeroicMissionsDlg.HeroReturnedMessage", new string[]
				{
					"HeroName",
					"MissionName"
				}, new string[]
				{
					HeroTypeR.GetString(heroAssigned),
					areaDef.ItemName
				});
				NKDontDestroySingleton<NotificationHelper>.getSingleton().ScheduleNotification("HeroicMissions" + lootType, Localization.Instance.GetText("HeroicMissionsDlg.HeroReturnedTitle"), formatedText, (int)totalSeconds, onClaim);
			}
		}
	}

	/// <summary>
	/// True for an idle slot whose tier will open once pending points are counted, or for a mission
	/// waiting to be collected.
	/// </summary>
	public override bool NotifyCondition()
	{
		if (profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked && status == HeroicMissionStatus.Unassigned && WillBeUnlocked())
		{
			return true;
		}
		if (status == HeroicMissionStatus.ReadyForCollection)
		{
			return true;
		}
		return false;
	}

	public event HeroicMissionReadyForCollectionEventHandler HeroicMissionReadyForCollectionEvent;

	/// <summary>
	/// Polled each frame; the profile is saved once, when the finish time is first reached.
	/// </summary>
	public void Update()
	{
		if (status == HeroicMissionStatus.InProgress && TimeUtils.ServerTimeUTC >= finishTime)
		{
			FinishNow();
			profile.Save(false);
		}
	}

	public void FinishNow()
	{
		status = HeroicMissionStatus.ReadyForCollection;
		CheckNotify();
		if (this.HeroicMissionReadyForCollectionEvent != null)
		{
			this.HeroicMissionReadyForCollectionEvent();
		}
		NKDontDestroySingleton<NotificationHelper>.getSingleton().CancelNotification("HeroicMissions" + lootType);
		Singleton<AnalyticsManager>.singleton.EndExploring(missionAreaID, lootType);
	}

	public TimeSpan GetTimeUntilCompletetion()
	{
		if (TimeUtils.ServerTimeUTC >= finishTime)
		{
			return TimeSpan.Zero;
		}
		return finishTime - TimeUtils.ServerTimeUTC;
	}

	/// <summary>
	/// Moves the finish time earlier and shortens the scheduled notification by the same number of
	/// minutes, so the two stay in step.
	/// </summary>
	public void DeductFromFinishTime(int value)
	{
		finishTime = finishTime.AddMinutes(-value);
		NKDontDestroySingleton<NotificationHelper>.getSingleton().ReduceTimer("HeroicMissions" + lootType, TimeSpan.FromMinutes(value));
	}

	/// <summary>
	/// Remaining minutes are rounded up, and the last lastMinuteCount of them use their own rate.
	/// For example, 11.2 minutes left becomes 12. With lastMinuteCount 5, a rate of 2 for those
	/// minutes and 1 for the rest, that is 5 * 2 + 7 * 1 = 17. With 3 minutes left, all 3 use the
	/// last-minute rate.
	/// </summary>
	public int GetCostToFinishNow()
	{
		int minutesLeft = Mathf.CeilToInt((float)GetTimeUntilCompletetion().TotalMinutes);
		int lastMinutes = ((minutesLeft >= lootDef.lastMinuteCount) ? lootDef.lastMinuteCount : minutesLeft);
		int normalMinutes = minutesLeft - lastMinutes;
		return Mathf.RoundToInt(lastMinutes * lootDef.gemsToOpenPerLastMinutes + normalMinutes * lootDef.gemsToOpenPerMinute);
	}

	public LootSet GetReward()
	{
		return lootDef.GetReward(heroAssigned, areaDef.IsPreferredHero(heroAssigned));
	}

	public LootSet GetReward(UnitCode forHero)
	{
		return lootDef.GetReward(forHero, areaDef.IsPreferredHero(forHero));
	}

	/// <summary>
	/// Counts the completion as pending. A slot flagged by the daily reset is given a fresh area
	/// here instead of being marked Collected.
	/// </summary>
	public void RewardCollected()
	{
		heroAssigned = UnitCode.None;
		profile.heroicMissions.pendingMissionsComplete++;
		if (newDayRollOver)
		{
			AssignNewMission();
			return;
		}
		status = HeroicMissionStatus.Collected;
		CheckNotify();
	}

	public void AssignNewMission(DataDefAsset def = null)
	{
		if (def == null)
		{
			def = DataAsset.Instance.def;
		}
		missionAreaID = def.heroicData.GetRandomHeroicMissionAreaForType(lootType).uid;
		areaDef = data.def.heroicData.GetHeroicMissionArea(missionAreaID);
		status = HeroicMissionStatus.Unassigned;
		newDayRollOver = false;
		heroAssigned = UnitCode.None;
		CheckNotify();
	}

	/// <summary>
	/// IsUnlocked counts only confirmed points; WillBeUnlocked also adds pending points, so a slot
	/// can show a notification before it is actually unlocked.
	/// </summary>
	public bool IsUnlocked()
	{
		return (int)profile.heroicMissions.points >= lootDef.pointsToUnlock;
	}

	private bool WillBeUnlocked()
	{
		return (int)profile.heroicMissions.points + (int)profile.heroicMissions.pendingPoints >= lootDef.pointsToUnlock;
	}
}
