/*
 * Owns the player's three heroic mission slots, one for each of the first three HeroicLootType
 * values. It also keeps the points and completion counters that unlock loot tiers and the mega
 * reward. Update resets the day when missionResetTime passes and then lets each mission check its
 * own finish time. Points and completions each have a pending counterpart: AddPendingPoints feeds
 * the unlock preview in the missions, and MegaRewardCollected moves leftover completions into
 * pendingMissionsComplete. InitDataDef must run after loading, to load the tier definitions and
 * hook each mission to the profile.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Secure;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HeroicMissions
{
	public delegate void HeroicMissionResetEventHandler();

	public delegate void HeroicMissionUnlockedEventHandler(HeroicLootType type);

	[NonSerialized]
	[JsonIgnore]
	private DataAsset data;

	public ObscuredInt pendingPoints;

	public ObscuredInt points;

	public ObscuredInt pendingMissionsComplete;

	public ObscuredInt missionsComplete;

	public DateTime missionResetTime = DateTime.MinValue;

	public List<HeroicMission> missions;

	[NonSerialized]
	[JsonIgnore]
	private HeroicLootDef bronzeLootDef;

	[NonSerialized]
	[JsonIgnore]
	private HeroicLootDef silverLootDef;

	[NonSerialized]
	[JsonIgnore]
	private HeroicLootDef goldLootDef;

	[NonSerialized]
	[JsonIgnore]
	private HeroicLootDef megaLootDef;

	public void InitDefault(DataAsset data)
	{
		this.data = data;
		pendingPoints = 0;
		points = 0;
		missionsComplete = 0;
		missions = new List<HeroicMission>();
		for (int i = 0; i < 3; i++)
		{
			HeroicMission heroicMission = new HeroicMission();
			missions.Add(heroicMission);
			heroicMission.lootType = (HeroicLootType)i;
			heroicMission.missionAreaID = data.def.heroicData.GetRandomHeroicMissionAreaForType((HeroicLootType)i).uid;
			heroicMission.isNew = false;
		}
		missionResetTime = TimeUtils.GetNextMidnightDateTime();
	}

	/// <summary>
	/// Rebuilds the list when a saved profile does not hold exactly three missions. Missions with
	/// an area ID of zero or less get a random area, and isNew is recomputed for every mission.
	/// While the feature is still locked, the unlock event is watched so the first reset happens at
	/// unlock.
	/// </summary>
	public void InitDataDef(DataAsset data, PlayerProfile profile)
	{
		this.data = data;
		bronzeLootDef = data.def.heroicData.GetHeroicLoot(HeroicLootType.Small);
		silverLootDef = data.def.heroicData.GetHeroicLoot(HeroicLootType.Medium);
		goldLootDef = data.def.heroicData.GetHeroicLoot(HeroicLootType.Large);
		megaLootDef = data.def.heroicData.GetHeroicLoot(HeroicLootType.Mega);
		if (missions == null || missions.Count != 3)
		{
			missions = new List<HeroicMission>();
			for (int i = 0; i < 3; i++)
			{
				HeroicMission heroicMission = new HeroicMission();
				missions.Add(heroicMission);
				heroicMission.lootType = (HeroicLootType)i;
				heroicMission.isNew = false;
			}
		}
		foreach (HeroicMission mission in missions)
		{
			if (mission.missionAreaID <= 0)
			{
				mission.missionAreaID = data.def.heroicData.GetRandomHeroicMissionAreaForType(mission.lootType).uid;
			}
			mission.InitDataDef(data, profile);
			mission.isNew = mission.NotifyCondition();
		}
		if (missionResetTime == DateTime.MinValue)
		{
			missionResetTime = TimeUtils.GetNextMidnightDateTime();
		}
		if (!profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked)
		{
			profile.FeatureUnlockedEvent += FeatureUnlocked;
		}
	}

	private void FeatureUnlocked(FeatureUnlockType featureType)
	{
		if (featureType == FeatureUnlockType.HeroicMissions)
		{
			PlayerProfile.Instance.FeatureUnlockedEvent -= FeatureUnlocked;
			Reset();
		}
	}

	/// <summary>
	/// Each mission's notify state reads pending points through WillBeUnlocked, so all three are
	/// rechecked.
	/// </summary>
	public void AddPendingPoints(int amount)
	{
		pendingPoints += amount;
		missions[0].CheckNotify();
		missions[1].CheckNotify();
		missions[2].CheckNotify();
	}

	/// <summary>
	/// For example, with a Small threshold of 10, holding 8 and adding 5 gives 13. Since 8 &lt; 10
	/// and 13 &gt;= 10, the Small event fires.
	/// </summary>
	public void AddPoints(int amount)
	{
		points += amount;
		// Each check fires only when this addition crosses that threshold; each threshold crossed
		// gets its event.
		if ((int)points - amount < bronzeLootDef.pointsToUnlock && (int)points >= bronzeLootDef.pointsToUnlock)
		{
			if (this.HeroicMissionUnlockedEvent != null)
			{
				this.HeroicMissionUnlockedEvent(HeroicLootType.Small);
			}
		}
		if ((int)points - amount < silverLootDef.pointsToUnlock && (int)points >= silverLootDef.pointsToUnlock)
		{
			if (this.HeroicMissionUnlockedEvent != null)
			{
				this.HeroicMissionUnlockedEvent(HeroicLootType.Medium);
			}
		}
		if ((int)points - amount < goldLootDef.pointsToUnlock && (int)points >= goldLootDef.pointsToUnlock && this.HeroicMissionUnlockedEvent != null)
		{
			this.HeroicMissionUnlockedEvent(HeroicLootType.Large);
		}
	}

	public event HeroicMissionUnlockedEventHandler HeroicMissionUnlockedEvent;

	/// <summary>
	/// These ratios are not clamped, so they fall below 0 before a tier starts and rise above 1
	/// after it ends. For silver with thresholds 10 and 30, 20 points gives (20 - 10) / 20 = 0.5.
	/// </summary>
	public float GetBronzePerc()
	{
		return (float)(int)points / (float)bronzeLootDef.pointsToUnlock;
	}

	public float GetSilverPerc()
	{
		return (float)((int)points - bronzeLootDef.pointsToUnlock) / (float)(silverLootDef.pointsToUnlock - bronzeLootDef.pointsToUnlock);
	}

	public float GetGoldPerc()
	{
		return (float)((int)points - silverLootDef.pointsToUnlock) / (float)(goldLootDef.pointsToUnlock - silverLootDef.pointsToUnlock);
	}

	/// <summary>
	/// Counts only running missions, while GetMissionHeroIsOn matches a hero in any status.
	/// </summary>
	public bool IsHeroOnMission(UnitCode unitCode)
	{
		foreach (HeroicMission mission in missions)
		{
			if (mission.heroAssigned == unitCode && mission.status == HeroicMissionStatus.InProgress)
			{
				return true;
			}
		}
		return false;
	}

	public HeroicMission GetMissionHeroIsOn(UnitCode unitCode)
	{
		foreach (HeroicMission mission in missions)
		{
			if (mission.heroAssigned == unitCode)
			{
				return mission;
			}
		}
		return null;
	}

	public event HeroicMissionResetEventHandler HeroicMissionResetEvent;

	/// <summary>
	/// Slots that are free get a new area now. Slots with a hero still out or awaiting collection
	/// are flagged, so RewardCollected reassigns them later.
	/// </summary>
	private void Reset()
	{
		pendingPoints = 0;
		points = 0;
		foreach (HeroicMission mission in missions)
		{
			if (mission.status == HeroicMissionStatus.Unassigned || mission.status == HeroicMissionStatus.Collected || mission.heroAssigned == UnitCode.None)
			{
				mission.AssignNewMission(data.def);
			}
			else
			{
				mission.newDayRollOver = true;
			}
		}
		if (this.HeroicMissionResetEvent != null)
		{
			this.HeroicMissionResetEvent();
		}
	}

	/// <summary>
	/// The reset check runs before the missions update, and the next midnight is set before Reset
	/// so the reset fires once per passed deadline.
	/// </summary>
	public void Update()
	{
		if (TimeUtils.ServerTimeUTC > missionResetTime)
		{
			missionResetTime = TimeUtils.GetNextMidnightDateTime();
			Reset();
			PlayerProfile.Instance.Save(false);
		}
		foreach (HeroicMission mission in missions)
		{
			mission.Update();
		}
	}

	/// <summary>
	/// Negative when the reset time has passed but Update has not yet run.
	/// </summary>
	public TimeSpan GetTimeUntilHeroicMissionReset()
	{
		return missionResetTime - TimeUtils.ServerTimeUTC;
	}

	public void AddMissionCompletes(int amount)
	{
		missionsComplete += amount;
	}

	public bool IsMegaRewardAvailable()
	{
		return (int)missionsComplete >= megaLootDef.pointsToUnlock;
	}

	/// <summary>
	/// Completions beyond the threshold carry over as pending. For example, with a threshold of 10
	/// and 13 completions, 3 are added to pendingMissionsComplete and missionsComplete becomes 0.
	/// </summary>
	public void MegaRewardCollected()
	{
		missionsComplete -= megaLootDef.pointsToUnlock;
		pendingMissionsComplete += missionsComplete;
		missionsComplete = 0;
	}

	public int GetPointsToUnlockMega()
	{
		return megaLootDef.pointsToUnlock;
	}

	public LootSet GetMegaReward()
	{
		return megaLootDef.GetReward(UnitCode.None, false);
	}
}
