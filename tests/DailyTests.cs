/*
 * Exercises a player profile's daily chests, daily login rewards and heroic missions on a host-run
 * engine whose server clock the tests shift. Each test boots through StartUp, which starts the
 * host and adds the GameController that drives the profile's timers. Time then moves in one of two
 * ways: a single engine frame of chosen length, or a change to Server.TimeOffset followed by
 * Restart, which saves, tears down and boots again from the save. Static engine, profile and
 * notification state is reset in both the constructor and Dispose, and saves go to a per-instance
 * temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using OnlineService;
using Secure;
using UnityEngine;
using Xunit;

public class DailyTests : IDisposable
{
	/// <summary>
	/// Captured at construction so Dispose can put the global data path back after the test
	/// redirects it.
	/// </summary>
	private readonly string previousPath = Application.persistentDataPath;
	/// <summary>
	/// A fresh GUID-named folder per test instance holds the profile's saves; Dispose deletes it
	/// with its contents.
	/// </summary>
	private readonly string folder = Path.Combine(Path.GetTempPath(), "daily-tests-" + Guid.NewGuid().ToString("N"));

	public DailyTests()
	{
		// Clears state another test may have left: the engine host, the profile singleton and any
		// scheduled notifications.
		EngineHost.Reset();
		PlayerProfile.Release();
		DeviceNotifications.Scheduled.Clear();
		Application.persistentDataPath = folder;
		// The server clock starts at noon, so no daily reset falls inside a test's first hours.
		Server.TimeOffset = DateTime.UtcNow.Date.AddHours(12) - DateTime.UtcNow;
	}

	public void Dispose()
	{
		// Undoes the clock shift, repeats the constructor's resets, then restores the data path
		// before deleting the temp folder.
		Server.TimeOffset = TimeSpan.Zero;
		PlayerProfile.Release();
		DeviceNotifications.Scheduled.Clear();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		// The recursive delete is skipped when the folder was never created.
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	// Start-up as the host does it, with the controller object that runs the profile's timers.
	private static PlayerProfile StartUp()
	{
		// Host start-up must report success; the profile singleton it created is then read back.
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		PlayerProfile profile = PlayerProfile.Instance;
		new GameObject("GameController").AddComponent<GameController>();
		return profile;
	}

	/// <summary>
	/// Saves with the forced flag, drops the engine and profile singletons and boots again, so the
	/// returned profile is the one read from the save; callers must replace their old reference
	/// with it.
	/// </summary>
	private static PlayerProfile Restart(PlayerProfile profile)
	{
		profile.Save(true);
		EngineHost.Reset();
		PlayerProfile.Release();
		return StartUp();
	}

	// One frame that moves the server clock just past the given time.
	private static void PassUntil(DateTime time)
	{
		// Example: a target 30 minutes ahead of server time gives a single frame of 1801 seconds.
		EngineHost.Frame((float)(time - TimeUtils.ServerTimeUTC).TotalSeconds + 1f);
	}

	private static string Json(LootSet lootSet)
	{
		// Serialises the loot definitions into a string, so two loot sets can be compared before
		// and after a reload.
		return JsonConvert.SerializeObject(lootSet.ConvertToLootDefs());
	}

	private static void Clear(AdventureData adventure, params Difficulty[] modes)
	{
		foreach (Difficulty mode in modes)
		{
			// Modes are indexed by the enum's integer value; this only marks modes as cleared and
			// never unsets any.
			adventure.modesCompleted[(int)mode] = true;
		}
	}

	// The lord level rewards open heroic missions.
	private static void UnlockHeroicMissions(PlayerProfile profile)
	{
		// Sets the level to the count of lord levels, then claims rewards one at a time until
		// heroic missions unlock; the loop has no other exit.
		profile.lordLevel = DataAsset.Instance.def.lordLevels.Count;
		while (!profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked)
		{
			profile.ClaimNextLordReward();
		}
	}

	/// <summary>
	/// Normal is cleared on campaign 1's second adventure, Hard only on campaign 2 and Normal on
	/// campaign 3, yet the reset deals one chest, for campaign 1 in Normal mode, and moves the next
	/// reset a day on.
	/// </summary>
	[Fact]
	public void DailyChestsAreDealtAfterTheResetOnePerOrdinaryClearedCampaignAndClaimed()
	{
		PlayerProfile profile = StartUp();
		DailyChests daily = profile.dailyChests;
		Clear(profile.GetCampaign(1).adventureData[1], Difficulty.Normal);
		Clear(profile.GetCampaign(2).adventureData[0], Difficulty.Hard);
		Clear(profile.GetCampaign(3).adventureData[0], Difficulty.Normal);
		// Nothing is dealt before the reset time is reached.
		Assert.Empty(daily.dailyChests);

		DateTime resetTime = daily.dailyChestResetTime;
		PassUntil(resetTime);
		// Assert.Single checks the count and returns the chest, so campaigns 2 and 3 yield none
		// here.
		DailyChest chest = Assert.Single(daily.dailyChests);
		Assert.Equal(1, chest.campaignId);
		Assert.Equal(profile.GetCampaign(1).adventureData[1].adventureID, chest.adventureId);
		Assert.Equal(Difficulty.Normal, chest.mode);
		// The chest's hero must be one the profile owns.
		Assert.Contains(chest.unitCode, profile.heroes.Select(hero => hero.unitCode));
		Assert.Equal(resetTime.AddDays(1), daily.dailyChestResetTime);
		// Three rolled adventure items of 250 and a soul stone of the chest's hero.
		Assert.Equal(750, chest.lootSet.loot.OfType<LootCurrency>().Sum(loot => loot.amount));
		Assert.Equal(chest.unitCode, Assert.Single(chest.lootSet.loot.OfType<LootSoulStone>()).unitCode);

		// Lookups by campaign, by adventure and by adventure plus mode all return the same
		// instance; a mode not offered gives null.
		Assert.Same(chest, daily.GetChestForCampaign(1));
		Assert.Null(daily.GetChestForCampaign(2));
		Assert.Same(chest, daily.GetChestForAdventure(chest.adventureId));
		Assert.Same(chest, daily.GetChestForMode(chest.adventureId, Difficulty.Normal));
		Assert.Null(daily.GetChestForMode(chest.adventureId, Difficulty.Hard));
		// Claiming removes the chest from the campaign lookup at once.
		daily.ClaimChest(chest.adventureId, Difficulty.Normal);
		Assert.Null(daily.GetChestForCampaign(1));

		// The list is checked one frame after the claim, by which time it holds no chest.
		EngineHost.Frame(1f);
		Assert.Empty(daily.dailyChests);
	}

	/// <summary>
	/// With a fixed seed and 60 forced refreshes, the set of dealt adventure-mode pairs must equal
	/// the three cleared pairs exactly: no uncleared mode is ever offered, and each cleared one
	/// turns up at least once.
	/// </summary>
	[Fact]
	public void ADailyChestOffersOnlyTheModesClearedOnItsAdventure()
	{
		PlayerProfile profile = StartUp();
		CampaignData greenvale = profile.GetCampaign(1);
		Clear(greenvale.adventureData[0], Difficulty.Normal, Difficulty.Hard);
		Clear(greenvale.adventureData[1], Difficulty.Normal);

		// Seeding makes the 60 draws repeatable, so the "each pair appears" half of the check does
		// not rest on luck.
		UnityEngine.Random.InitState(4);
		HashSet<(int, Difficulty)> dealt = new HashSet<(int, Difficulty)>();
		for (int day = 0; day < 60; day++)
		{
			// The debug refresh deals a new set without waiting for the reset time; each time one
			// chest comes out for the single cleared campaign.
			profile.dailyChests.DEBUGRefreshDailyQuests();
			DailyChest chest = Assert.Single(profile.dailyChests.dailyChests);
			dealt.Add((chest.adventureId, chest.mode));
		}
		HashSet<(int, Difficulty)> cleared = new HashSet<(int, Difficulty)>
		{
			(greenvale.adventureData[0].adventureID, Difficulty.Normal),
			(greenvale.adventureData[0].adventureID, Difficulty.Hard),
			(greenvale.adventureData[1].adventureID, Difficulty.Normal),
		};
		Assert.Equal(cleared, dealt);
	}

	/// <summary>
	/// Two cleared campaigns give two chests whose loot is serialised before a restart and compared
	/// afterwards; the first chest's storedLoot must also serialise to that same text.
	/// </summary>
	[Fact]
	public void ADailyChestSavesItsLootAndRebuildsItOnLoad()
	{
		PlayerProfile profile = StartUp();
		Clear(profile.GetCampaign(1).adventureData[0], Difficulty.Normal);
		Clear(profile.GetCampaign(2).adventureData[0], Difficulty.Normal);
		profile.dailyChests.DEBUGRefreshDailyQuests();
		string[] loot = profile.dailyChests.dailyChests.Select(chest => Json(chest.lootSet)).ToArray();

		profile = Restart(profile);
		Assert.Equal(2, profile.dailyChests.dailyChests.Count);
		Assert.Equal(loot, profile.dailyChests.dailyChests.Select(chest => Json(chest.lootSet)));
		Assert.Equal(loot[0], JsonConvert.SerializeObject(profile.dailyChests.dailyChests[0].storedLoot));
	}

	/// <summary>
	/// CheckLoot adds guild marks only once the profile has a guild ID, and a second call still
	/// leaves a single entry of 10. A fresh refresh while in the guild also yields exactly one
	/// entry.
	/// </summary>
	[Fact]
	public void CheckLootAddsGuildMarksOnceForAGuildMember()
	{
		PlayerProfile profile = StartUp();
		Clear(profile.GetCampaign(1).adventureData[0], Difficulty.Normal);
		profile.dailyChests.DEBUGRefreshDailyQuests();
		DailyChest chest = profile.dailyChests.dailyChests[0];
		chest.CheckLoot();
		Assert.Empty(chest.lootSet.loot.OfType<LootGuildMarks>());

		profile.guildData.guildID = "guild-1";
		chest.CheckLoot();
		// The repeated call must not add a second entry.
		chest.CheckLoot();
		Assert.Equal(10, Assert.Single(chest.lootSet.loot.OfType<LootGuildMarks>()).amount);
		profile.dailyChests.DEBUGRefreshDailyQuests();
		Assert.Single(profile.dailyChests.dailyChests[0].lootSet.loot.OfType<LootGuildMarks>());
	}

	/// <summary>
	/// Day one can be claimed at once. After a day's offset and a restart, the saved streak shows
	/// daysInARow 1, and the remaining days open one per reset until MAX_DAYS, when the event is
	/// complete. A far later clock starts a new event with the streak back at 0.
	/// </summary>
	[Fact]
	public void DailyRewardsOpenDayOneAtOnceThenOneEachResetUntilDayTwentyFourAndANewEventRestarts()
	{
		PlayerProfile profile = StartUp();
		Assert.True(profile.dailyRewards.HasDailyReward());
		Assert.Equal("daily-rewards-2", profile.dailyRewards.currentEventID);
		profile.dailyRewards.ClaimDailyReward();
		Assert.False(profile.dailyRewards.HasDailyReward());

		// The streak is saved: a start the next day goes on from day one.
		Server.TimeOffset += TimeSpan.FromDays(1);
		profile = Restart(profile);
		DailyRewards rewards = profile.dailyRewards;
		Assert.True(rewards.HasDailyReward());
		Assert.Equal(1, rewards.daysInARow);
		// Day one was claimed before the restart, so the loop claims days 2 to MAX_DAYS, and
		// PassUntil(nextDayTime) opens each following day.
		for (int day = 2; day <= DailyRewards.MAX_DAYS; day++)
		{
			Assert.True(rewards.HasDailyReward());
			rewards.ClaimDailyReward();
			Assert.False(rewards.HasDailyReward());
			PassUntil(rewards.nextDayTime);
		}
		// The last pass of the loop also moved past nextDayTime, yet nothing more is offered.
		Assert.True(rewards.IsComplete());
		Assert.False(rewards.HasDailyReward());

		// A much later server time, set before the restart, makes start-up pick a different
		// current event ID.
		Server.TimeOffset = new DateTime(2100, 1, 1, 12, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
		profile = Restart(profile);
		Assert.True(profile.dailyRewards.HasDailyReward());
		Assert.Equal("daily-rewards-3", profile.dailyRewards.currentEventID);
		Assert.Equal(0, profile.dailyRewards.daysInARow);
	}

	/// <summary>
	/// Follows the small mission. Assignment marks the hero busy, sets a 30-minute finish and
	/// schedules a notice under the mission's loot-type key. The finishing frame makes it ready,
	/// removes the notice and zeroes the gem cost. Collection frees the hero and counts one pending
	/// completion.
	/// </summary>
	[Fact]
	public void AHeroicMissionRunsFromAssignmentToCollection()
	{
		PlayerProfile profile = StartUp();
		HeroicMissions heroic = profile.heroicMissions;
		// Slots sit in the order small, medium, large, each with an area of the matching loot
		// type, and this holds before the feature unlocks.
		Assert.Equal(new[] { HeroicLootType.Small, HeroicLootType.Medium, HeroicLootType.Large }, heroic.missions.Select(mission => mission.lootType));
		Assert.All(heroic.missions, mission => Assert.Equal(mission.lootType, mission.areaDef.lootType));
		UnlockHeroicMissions(profile);

		Hero fighter = profile.GetHero(UnitCode.Fighter);
		HeroicMission small = heroic.missions[0];
		small.AssignHeroToMission(fighter);
		Assert.Equal(HeroicMissionStatus.InProgress, small.status);
		Assert.Equal(ActivityStatusType.HeroicMission, profile.GetActivityStatus(fighter));
		// Compared with a one-second tolerance, since both sides read the live server clock.
		Assert.Equal(TimeUtils.ServerTimeUTC.AddMinutes(30), small.finishTime, TimeSpan.FromSeconds(1));
		var notice = DeviceNotifications.Scheduled["HeroicMissionsSmall"];
		Assert.Equal("Hero Returned", notice.title);
		Assert.Equal("Fighter has returned from " + small.areaDef.ItemName + ".", notice.message);
		// The last 10 minutes at 1 gem and the other 20 at 0.5.
		Assert.Equal(20, small.GetCostToFinishNow());

		// Thirty minutes plus one second in one frame takes the mission past its finish time.
		EngineHost.Frame(30 * 60 + 1);
		Assert.Equal(HeroicMissionStatus.ReadyForCollection, small.status);
		Assert.True(small.isNew);
		Assert.Equal(0, small.GetCostToFinishNow());
		Assert.Empty(DeviceNotifications.Scheduled);
		// The small reward carries 2 random adventure items.
		Assert.Equal(2, Assert.Single(small.GetReward().loot.OfType<LootRandomAdventure>()).amount);

		small.RewardCollected();
		Assert.Equal(HeroicMissionStatus.Collected, small.status);
		Assert.Equal(UnitCode.None, small.heroAssigned);
		Assert.Equal(1, (int)heroic.pendingMissionsComplete);
		Assert.Equal(ActivityStatusType.None, profile.GetActivityStatus(fighter));
	}

	/// <summary>
	/// Points add up across calls, and each tier's event fires once as the total crosses it: 15
	/// unlocks nothing, 35 unlocks small only, and 165 unlocks medium and large together, in tier
	/// order.
	/// </summary>
	[Fact]
	public void HeroicPointsUnlockEachTierWithOneEventAsTheyCrossIt()
	{
		PlayerProfile profile = StartUp();
		HeroicMissions heroic = profile.heroicMissions;
		List<HeroicLootType> unlocked = new List<HeroicLootType>();
		heroic.HeroicMissionUnlockedEvent += type => unlocked.Add(type);

		heroic.AddPoints(15);
		Assert.Empty(unlocked);
		heroic.AddPoints(10);
		heroic.AddPoints(10);
		Assert.Equal(new[] { HeroicLootType.Small }, unlocked);
		Assert.True(heroic.missions[0].IsUnlocked());
		Assert.False(heroic.missions[1].IsUnlocked());
		// One addition that crosses silver and gold announces both.
		heroic.AddPoints(130);
		Assert.Equal(new[] { HeroicLootType.Small, HeroicLootType.Medium, HeroicLootType.Large }, unlocked);
		Assert.All(heroic.missions, mission => Assert.True(mission.IsUnlocked()));
	}

	/// <summary>
	/// With seed 8 and 100 draws each, the large mission's reward gives a preferred hero that
	/// hero's soul stone at least once. A hero the area does not prefer never gets a soul stone and
	/// always gets 6 random adventure items.
	/// </summary>
	[Fact]
	public void APreferredHeroCanBringBackItsSoulStoneAndOthersCannot()
	{
		PlayerProfile profile = StartUp();
		HeroicMission large = profile.heroicMissions.missions[2];
		UnitCode preferred = large.areaDef.preferredHeroes[0];
		// Picks the first of four base heroes that the area does not prefer; First throws if all
		// four are preferred.
		UnitCode other = new[] { UnitCode.Fighter, UnitCode.Mage, UnitCode.Priest, UnitCode.Archer }.First(unit => !large.areaDef.IsPreferredHero(unit));

		UnityEngine.Random.InitState(8);
		List<LootSet> preferredRewards = Enumerable.Range(0, 100).Select(i => large.GetReward(preferred)).ToList();
		List<LootSet> otherRewards = Enumerable.Range(0, 100).Select(i => large.GetReward(other)).ToList();
		Assert.Contains(preferredRewards, reward => reward.loot.OfType<LootSoulStone>().Any(stone => stone.unitCode == preferred));
		Assert.DoesNotContain(otherRewards, reward => reward.loot.OfType<LootSoulStone>().Any());
		Assert.All(otherRewards, reward => Assert.Equal(6, reward.loot.OfType<LootRandomAdventure>().Single().amount));
	}

	/// <summary>
	/// At the mission reset, one reset event fires, points drop to 0 and the collected small slot
	/// returns to Unassigned with a small area. The in-progress medium slot is flagged
	/// newDayRollOver and keeps its hero until collected.
	/// </summary>
	[Fact]
	public void TheDailyResetReplacesIdleMissionsAndRollsOverBusyOnes()
	{
		PlayerProfile profile = StartUp();
		HeroicMissions heroic = profile.heroicMissions;
		UnlockHeroicMissions(profile);
		int resets = 0;
		heroic.HeroicMissionResetEvent += () => resets++;
		heroic.AddPoints(200);
		HeroicMission small = heroic.missions[0];
		small.AssignHeroToMission(profile.GetHero(UnitCode.Fighter));
		// FinishNow then RewardCollected leaves the small slot Collected, the state the reset must
		// replace.
		small.FinishNow();
		small.RewardCollected();
		HeroicMission medium = heroic.missions[1];
		medium.AssignHeroToMission(profile.GetHero(UnitCode.Mage));

		PassUntil(heroic.missionResetTime);
		Assert.Equal(1, resets);
		Assert.Equal(0, (int)heroic.points);
		Assert.Equal(HeroicMissionStatus.Unassigned, small.status);
		Assert.Equal(HeroicLootType.Small, small.areaDef.lootType);
		Assert.True(medium.newDayRollOver);
		Assert.Equal(UnitCode.Mage, medium.heroAssigned);

		// Two hours covers the medium mission's remaining time here.
		EngineHost.Frame(2 * 60 * 60);
		Assert.Equal(HeroicMissionStatus.ReadyForCollection, medium.status);
		medium.RewardCollected();
		// A rolled-over mission goes back to Unassigned on collection rather than Collected, and
		// its roll-over flag and hero are cleared.
		Assert.Equal(HeroicMissionStatus.Unassigned, medium.status);
		Assert.False(medium.newDayRollOver);
		Assert.Equal(UnitCode.None, medium.heroAssigned);
	}

	/// <summary>
	/// Nine completions are not enough, but twelve open the mega reward, which holds 10 random
	/// adventure items. Collecting it sets missionsComplete to 0 and leaves 2 of the 12 pending.
	/// </summary>
	[Fact]
	public void TheMegaRewardOpensAfterEnoughCompletionsAndKeepsTheRestPending()
	{
		PlayerProfile profile = StartUp();
		HeroicMissions heroic = profile.heroicMissions;
		heroic.AddMissionCompletes(9);
		Assert.False(heroic.IsMegaRewardAvailable());
		heroic.AddMissionCompletes(3);
		Assert.True(heroic.IsMegaRewardAvailable());
		Assert.Equal(10, Assert.Single(heroic.GetMegaReward().loot.OfType<LootRandomAdventure>()).amount);

		heroic.MegaRewardCollected();
		Assert.False(heroic.IsMegaRewardAvailable());
		Assert.Equal(0, (int)heroic.missionsComplete);
		Assert.Equal(2, (int)heroic.pendingMissionsComplete);
	}

	/// <summary>
	/// The small and large slots each schedule a notice under their own key. Cutting 60 minutes
	/// from the large mission moves only its notice 60 minutes earlier, and finishing it at once
	/// removes only its notice.
	/// </summary>
	[Fact]
	public void EachMissionSlotKeepsItsOwnNotificationByLootType()
	{
		PlayerProfile profile = StartUp();
		HeroicMissions heroic = profile.heroicMissions;
		UnlockHeroicMissions(profile);
		HeroicMission large = heroic.missions[2];
		heroic.missions[0].AssignHeroToMission(profile.GetHero(UnitCode.Fighter));
		large.AssignHeroToMission(profile.GetHero(UnitCode.Mage));
		Assert.Equal(new[] { "HeroicMissionsLarge", "HeroicMissionsSmall" }, DeviceNotifications.Scheduled.Keys.OrderBy(id => id));

		DateTime due = DeviceNotifications.Scheduled["HeroicMissionsLarge"].time;
		large.DeductFromFinishTime(60);
		Assert.Equal(due.AddMinutes(-60), DeviceNotifications.Scheduled["HeroicMissionsLarge"].time);
		large.FinishNow();
		Assert.Equal(new[] { "HeroicMissionsSmall" }, DeviceNotifications.Scheduled.Keys);
	}
}
