/*
 * Drives a profile's game events, hero battles, boss portal and wizard tower against in-process
 * leaderboards, wallets and guilds, which the constructor and Dispose clear along with the guild
 * system. StartUp boots the host and can sign in through TKProfileService to give the player a
 * LiNK account, while OtherAccount signs in a second player on the same boards. Reloaded rebuilds
 * the profile from its save. Scores, UserData and Refreshed read results through callbacks that
 * must have run by the time each call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OnlineService;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.LiNK.DataModels;
using RSG;
using Secure;
using UnityEngine;
using Xunit;

public class EventTests : IDisposable
{
	/// <summary>
	/// One week in milliseconds (7 × 24 × 3600 × 1000), passed as the lifetime of every score
	/// posted here.
	/// </summary>
	private const long Week = 604800000;

	private readonly string previousPath = Application.persistentDataPath;
	private readonly string folder = Path.Combine(Path.GetTempPath(), "event-tests-" + Guid.NewGuid().ToString("N"));

	public EventTests()
	{
		EngineHost.Reset();
		PlayerProfile.Release();
		Application.persistentDataPath = folder;
		Leaderboards.Clear();
		Wallets.Clear();
		Guilds.Clear();
		GuildController.guildSystem = new GuildSystem();
	}

	public void Dispose()
	{
		Leaderboards.Clear();
		Wallets.Clear();
		Guilds.Clear();
		GuildController.guildSystem = new GuildSystem();
		PlayerProfile.Release();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	private static TKProfileService Service
	{
		get { return NKDontDestroySingleton<TKProfileService>.getSingleton(); }
	}

	// Start-up as the host does it, then (when signIn) a sign-in with a Kongregate token; the profile
	// is then read from the loaded player.
	private static PlayerProfile StartUp(bool signIn)
	{
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		if (signIn)
		{
			KongToken token = new KongToken() { UserID = Guid.NewGuid().ToString("N"), DisplayName = "Keeper", GameAuthToken = "auth" };
			Exception error = null;
			// The rejection handler records any error; asserting right after Then relies on the
			// load settling before it returns.
			Service.Load(token).Then(player => { }, e => error = e);
			Assert.Null(error);
			Assert.NotNull(Service.Player.LiNKAccount);
		}
		return PlayerProfile.Instance;
	}

	// The profile as the next run reads it from the save.
	private static PlayerProfile Reloaded(PlayerProfile profile)
	{
		// The engine host is left running, so only the profile is rebuilt from the save.
		profile.Save(true);
		PlayerProfile.Release();
		return PlayerProfile.Instance;
	}

	// Another player's account, posting through the same calls.
	private static LiNKAccount OtherAccount()
	{
		string sessionID;
		// The session ID from sign-in is needed to build the account object.
		OnlineAccounts.Account account = OnlineAccounts.SignIn("kongregate", Guid.NewGuid().ToString("N"), "Rival", out sessionID);
		return new LiNKAccount(account.LiNKID, account.DisplayName, sessionID);
	}

	private static bool Refreshed(GameEvent gameEvent)
	{
		bool? success = null;
		// Returns whether RefreshRank reported success; the assert fails if the callback has not
		// run by then.
		gameEvent.RefreshRank((ok, me) => success = ok);
		Assert.True(success.HasValue);
		return success.Value;
	}

	private static int[] Scores(LiNKAccount account, string leaderboardId, string userId)
	{
		int[] scores = null;
		// Reads the scores of one user on a board; the array is empty when that user has none.
		account.Scores_GetScores.Call(leaderboardId, new string[] { userId }, (error, response) => scores = Array.ConvertAll(response, score => score.score));
		return scores;
	}

	private static Dictionary<string, long> UserData(LiNKAccount account)
	{
		Dictionary<string, long> currencies = null;
		// Balances live in the account's "_data" bank under the "UserData" entry, keyed by
		// currency name, such as guildMarks and attacksLeft.
		account.Bank_GetBalances.Call(account.ID + "_data", new string[] { "UserData" }, (error, response) => currencies = response["UserData"].currencies);
		return currencies;
	}

	/// <summary>
	/// Sixteen events are tracked and eight are active, and asking for the active ones leaves the
	/// tracked count alone. With a rival on 900, two posts of 300 add up to 600: zero-based rank 1
	/// of 2 users, top 50% and reward index 2. A replacing 950 puts the player at rank 0 with index
	/// 0.
	/// </summary>
	[Fact]
	public void SoloEventsTrackOneGameEventPerRewardEventAndRankBySharePercent()
	{
		PlayerProfile profile = StartUp(true);
		LiNKAccount account = Service.Player.LiNKAccount;
		GameEventManager manager = profile.gameEventManager;

		Assert.Equal(16, manager.GetAllGameEvents().Count);
		Assert.Equal(16, manager.gameEvents.Count);
		GameEvent tower = manager.GetActiveGameEvent(SKUEventType.AttackTower);
		Assert.Equal("attacktower-2", tower.eventID);
		Assert.Same(tower, manager.GetLastActiveGameEvent(SKUEventType.AttackTower));
		Assert.Equal(8, manager.GetAllGameEvents(true).Count);
		Assert.Equal(16, manager.gameEvents.Count);

		// The rival posts in replacing "NONE" mode, with meta built from a level and a name.
		OtherAccount().Scores_Set.Call(tower.eventID, 900, GameEvent.CreateMeta(3, "Rival"), "NONE", Week, (error, response) => { });
		tower.AddScore(300);
		tower.AddScore(300);
		Assert.Equal(new[] { 600 }, Scores(account, tower.eventID, account.ID));
		Assert.Equal(1, tower.GetMilestoneRewardIndex());
		Assert.True(Refreshed(tower));
		Assert.Equal(1, (int)tower.rank);
		Assert.Equal(2, (int)tower.totalUsers);
		Assert.Equal("50%", tower.GetPlacingPercentStr());
		Assert.Equal(2, tower.GetCompletedRewardIndex());

		// "NONE" posts replace the score, so a lower total is posted as it is.
		tower.SetScore(1000);
		tower.SetScore(950);
		Assert.Equal(new[] { 950 }, Scores(account, tower.eventID, account.ID));
		Assert.True(Refreshed(tower));
		Assert.Equal(0, (int)tower.rank);
		Assert.Equal(0, tower.GetCompletedRewardIndex());

		// The first tracked attack-tower event is an ended one still owed mail, and
		// SentMailForItem clears that.
		GameEvent ended = manager.GetGameEventsOfType(SKUEventType.AttackTower)[0];
		Assert.True(ended.NeedsMailSent());
		Assert.False(tower.NeedsMailSent());
		ended.SentMailForItem();
		Assert.False(ended.NeedsMailSent());

		int keeperLevel;
		string username;
		// The round trip must keep a '#' inside the name intact.
		GameEvent.ExtractMeta(GameEvent.CreateMeta(12, "Bob#2"), out keeperLevel, out username);
		Assert.Equal(12, keeperLevel);
		Assert.Equal("Bob#2", username);

		// Both the replaced score and the ended event's processed flag survive the reload.
		PlayerProfile next = Reloaded(profile);
		Assert.Equal(950, (int)next.gameEventManager.GetActiveGameEvent(SKUEventType.AttackTower).score);
		Assert.True(next.gameEventManager.GetGameEventsOfType(SKUEventType.AttackTower)[0].eventCompleteProcessed);
	}

	[Fact]
	public void GuildEventsAddTheGainToTheGuildAndRankBossPortalBoardsByPlace()
	{
		PlayerProfile profile = StartUp(true);
		LiNKAccount account = Service.Player.LiNKAccount;
		LiNKAccount rival = OtherAccount();
		string guildID = Guilds.Create("Keepers", "OpenToJoin");
		profile.guildData.SetGuildID(guildID);

		// Prestige: each member's gain is added to the guild's score, ranked by share of the guilds.
		GameEvent prestige = profile.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige);
		profile.heroBattleData.AddPrestige(40);
		profile.heroBattleData.AddPrestige(40);
		// The rival's anonymous INCREMENT posts add 20 to this guild, making 80 + 20 = 100, and
		// put another guild above it on 500.
		rival.Scores_Set_Anon.Call(prestige.eventID, guildID, 20, "-1#NotUsed", "INCREMENT", Week, (error, response) => { });
		rival.Scores_Set_Anon.Call(prestige.eventID, "other-guild", 500, "-1#NotUsed", "INCREMENT", Week, (error, response) => { });
		Assert.Equal(80, profile.heroBattleData.GetPrestige());
		Assert.Equal(new[] { 100 }, Scores(account, prestige.eventID, guildID));
		Assert.True(Refreshed(prestige));
		Assert.Equal(1, (int)prestige.rank);
		Assert.Equal(2, prestige.GetCompletedRewardIndex());

		// Boss portal guilds: the same board rules, but brackets are places, so 2nd is in the top 3.
		GameEvent guilds = profile.gameEventManager.GetActiveGameEvent(SKUEventType.BossPortalGuilds);
		// Ten points against 50 is second place, which the place brackets reward with index 1.
		guilds.AddScore(10);
		rival.Scores_Set_Anon.Call(guilds.eventID, "other-guild", 50, "-1#NotUsed", "INCREMENT", Week, (error, response) => { });
		Assert.True(Refreshed(guilds));
		Assert.Equal(1, (int)guilds.rank);
		Assert.Equal(1, guilds.GetCompletedRewardIndex());

		// Boss portal players: the member's total on the guild's own board; a server score above the
		// local total counts a rollback.
		GameEvent players = profile.gameEventManager.GetActiveGameEvent(SKUEventType.BossPortalPlayers);
		string board = players.eventID + "_" + guildID;
		players.AddScore(100);
		Assert.Equal(new[] { 100 }, Scores(account, board, account.ID));
		Assert.Empty(Scores(account, players.eventID + "_BossRollback", account.ID));
		// Dropping the local score below the server's 100 makes the next post a rollback: the
		// board takes the new total of 30, and the rollback board records 1.
		players.score = 0;
		players.AddScore(30);
		Assert.Equal(new[] { 30 }, Scores(account, board, account.ID));
		Assert.Equal(new[] { 1 }, Scores(account, players.eventID + "_BossRollback", account.ID));
		// A rival member on 60 puts the player, on 30, second of two.
		rival.Scores_Set_Anon.Call(board, rival.ID, 60, "5#Rival", "NONE", Week, (error, response) => { });
		Assert.True(Refreshed(players));
		Assert.Equal(1, (int)players.rank);
		Assert.Equal(2, (int)players.totalUsers);
		Assert.Equal(1, players.GetCompletedRewardIndex());
	}

	/// <summary>
	/// Without a guild, prestige is not counted and each guild event keeps only a local score;
	/// refresh fails, and rank and reward index stay at -1.
	/// </summary>
	[Fact]
	public void OutsideAGuildGuildEventsPostNothingAndCannotRank()
	{
		PlayerProfile profile = StartUp(true);
		LiNKAccount account = Service.Player.LiNKAccount;

		profile.heroBattleData.AddPrestige(40);
		Assert.Equal(0, profile.heroBattleData.GetPrestige());
		foreach (SKUEventType type in new[] { SKUEventType.Prestige, SKUEventType.BossPortalGuilds, SKUEventType.BossPortalPlayers })
		{
			GameEvent gameEvent = profile.gameEventManager.GetActiveGameEvent(type);
			gameEvent.AddScore(25);
			Assert.Equal(25, (int)gameEvent.score);
			Assert.False(Refreshed(gameEvent));
			Assert.Equal(-1, (int)gameEvent.rank);
			Assert.Equal(-1, gameEvent.GetCompletedRewardIndex());
		}

		// A solo board the player has no score on ranks it nowhere, at the bottom of the field.
		GameEvent tower = profile.gameEventManager.GetActiveGameEvent(SKUEventType.AttackTower);
		OtherAccount().Scores_Set.Call(tower.eventID, 10, "1#Rival", "NONE", Week, (error, response) => { });
		Assert.True(Refreshed(tower));
		Assert.Equal(-1, (int)tower.rank);
		Assert.Equal(1, (int)tower.totalUsers);
		Assert.Equal("100%", tower.GetPlacingPercentStr());
		Assert.Equal(-1, tower.GetCompletedRewardIndex());
	}

	/// <summary>
	/// Signed out, valor still raises the local hero-battle score, but refresh fails. With no
	/// wallet account name, guild marks are dropped, the portal keeps its local count of 5, and
	/// UseAttack and SetAttacks leave tempAttacksLeft at 0.
	/// </summary>
	[Fact]
	public void WithoutAnAccountScoresStayLocalAndThereIsNoWallet()
	{
		PlayerProfile profile = StartUp(false);
		Assert.Null(Service.Player.LiNKAccount);

		GameEvent battle = profile.gameEventManager.GetActiveGameEvent(SKUEventType.HeroBattle);
		profile.heroBattleData.AddValor(30);
		Assert.Equal(30, (int)battle.score);
		Assert.False(Refreshed(battle));

		Assert.Null(BossPortal.GetWalletDataAccountName());
		profile.heroBattleData.AddGuildMarks(25);
		Assert.Equal(0, (int)profile.heroBattleData.tempGuildMarks);
		Assert.False(profile.bossPortal.validWallet);
		Assert.Equal(5, (int)profile.bossPortal.attacksLeft);
		profile.bossPortal.UseAttack();
		profile.bossPortal.SetAttacks(1);
		Assert.Equal(0, (int)profile.bossPortal.tempAttacksLeft);
	}

	[Fact]
	public void HeroBattlesRefillTicketsKeepChestsMarksAndTheNewestHistory()
	{
		PlayerProfile profile = StartUp(true);
		LiNKAccount account = Service.Player.LiNKAccount;
		HeroBattleData battles = profile.heroBattleData;

		// Tickets: using one from full starts the 2 hour timer; 2.5 hours refill one and keep the half.
		Assert.True(battles.HasMaxBattleTickets());
		battles.UseBattleTicket();
		DateTime due = battles.nextTicketTime;
		Assert.Equal(TimeUtils.ServerTimeUTC.AddHours(2), due, TimeSpan.FromSeconds(1));
		battles.UseBattleTicket();
		Assert.Equal(due, battles.nextTicketTime);
		Assert.Equal(20, battles.GetRefreshBattlesCost());
		// Two and a half hours against a due time two hours out refills one ticket, bringing the
		// count to 4. The next ticket is set at due + 2 h, so the spare half hour carries over,
		// and the refresh cost falls from 20 to 10.
		EngineHost.Frame(2.5f * 3600f);
		battles.Update();
		Assert.Equal(4, (int)battles.battleTickets);
		Assert.Equal(due.AddHours(2), battles.nextTicketTime);
		Assert.Equal(10, battles.GetRefreshBattlesCost());

		// Chests: opening one spends the chest and its keys and rolls its loot.
		battles.AddBattleChests(BattleChestRarity.Silver, 2);
		battles.AddBattleKeys(5);
		LootSet loot = battles.OpenBattleChest(BattleChestRarity.Silver);
		Assert.Equal(1, (int)battles.battleChestCounts[(int)BattleChestRarity.Silver]);
		// Keys fall by the silver chest's key cost from the formulas, and the first loot entry's
		// amount is its loot count.
		Assert.Equal(5 - DataAsset.Instance.def.formulas.GetBattleChestData(BattleChestRarity.Silver).keyCost, (int)battles.battleKeys);
		Assert.Equal(DataAsset.Instance.def.formulas.GetBattleChestData(BattleChestRarity.Silver).lootCount, loot.ConvertToLootDefs()[0].amount);

		// Guild marks live in the wallet.
		battles.AddGuildMarks(25);
		bool? spent = null;
		// The result arrives through the callback: 25 − 10 leaves 15 both locally and in the
		// wallet.
		battles.SubtractGuildMarks(10, valid => spent = valid);
		Assert.True(spent);
		Assert.Equal(15, (int)battles.tempGuildMarks);
		Assert.Equal(15L, UserData(account)["guildMarks"]);
		// A negative amount is refused, and the balance stays at 15.
		battles.SubtractGuildMarks(-5, valid => spent = valid);
		Assert.False(spent);
		Assert.Equal(15, (int)battles.tempGuildMarks);

		// An older save's local marks are uploaded once as the balance, then read back.
		battles.guildMarks = 7;
		PlayerProfile next = Reloaded(profile);
		Assert.Equal(0, (int)next.heroBattleData.guildMarks);
		Assert.Equal(7, (int)next.heroBattleData.tempGuildMarks);
		Assert.Equal(7L, UserData(account)["guildMarks"]);
		next = Reloaded(next);
		Assert.Equal(7, (int)next.heroBattleData.tempGuildMarks);
		battles = next.heroBattleData;

		// Valor goes to the active hero battle event.
		battles.AddValor(30);
		Assert.Equal(30, battles.GetValor());
		Assert.Equal(new[] { 30 }, Scores(account, "herobattle-2", account.ID));

		// Seven results, with wins on even i (2, 4, 6). The history keeps the newest six, dropping
		// link-1, while the totals count all seven games and three wins.
		for (int i = 1; i <= 7; i++)
		{
			battles.AddBattleHistory(i % 2 == 0, "link-" + i, "Rival " + i, i, 10 * i, i, "replay-" + i);
		}
		Assert.Equal(6, battles.battleHistory.Count);
		Assert.Equal("link-2", battles.battleHistory[0].otherPlayerLinkID);
		Assert.Equal("Rival 7", battles.battleHistory[5].otherPlayerName);
		Assert.Equal(7, (int)battles.totalGames);
		Assert.Equal(3, (int)battles.totalWins);
	}

	[Fact]
	public void BossPortalAttacksMoveToTheWalletOnceAndRefillByPeriod()
	{
		PlayerProfile profile = StartUp(true);
		LiNKAccount account = Service.Player.LiNKAccount;
		BossPortal portal = profile.bossPortal;

		// The new profile's saved count was uploaded when it was validated with the account.
		Assert.True(portal.validWallet);
		Assert.Equal(-1, (int)portal.attacksLeft);
		Assert.Equal(5, (int)portal.tempAttacksLeft);
		Assert.Equal(5L, UserData(account)["attacksLeft"]);

		// The first use from full starts a four-hour timer, and later uses keep it. Three uses
		// take the wallet count to 2, and with three attacks missing the refresh costs 30.
		portal.UseAttack();
		DateTime due = portal.tempNextAttackTime;
		Assert.Equal(TimeUtils.ServerTimeUTC.AddHours(4), due, TimeSpan.FromSeconds(1));
		portal.UseAttack();
		portal.UseAttack();
		Assert.Equal(due, portal.tempNextAttackTime);
		Assert.Equal(2L, UserData(account)["attacksLeft"]);
		Assert.Equal(30, portal.GetRefreshAttacksCost());

		// 9 hours: one attack when due and one for each whole period after it.
		EngineHost.Frame(9f * 3600f);
		// One attack comes at the due time (4 h) and one at due + 4 h (8 h), so 2 + 2 = 4, with
		// the next due at + 8 h.
		portal.Update();
		Assert.Equal(4, (int)portal.tempAttacksLeft);
		Assert.Equal(due.AddHours(8), portal.tempNextAttackTime);

		PlayerProfile next = Reloaded(profile);
		Assert.Equal(4, (int)next.bossPortal.tempAttacksLeft);
		Assert.Equal(due.AddHours(8), next.bossPortal.tempNextAttackTime, TimeSpan.FromMilliseconds(1));
		// Setting 9 is capped at 5 in the wallet.
		next.bossPortal.SetAttacks(9);
		Assert.Equal(5L, UserData(account)["attacksLeft"]);
		Assert.True(next.bossPortal.HasMaxAttacks());
	}

	/// <summary>
	/// The free ticket arrives once its wait is cut by one minute more than what remains, and the
	/// next falls 24 hours later. Changes are announced as (total, change) pairs, and subtracting 5
	/// from 3 floors at 0 with a change of −3. A new event ID clears the floor team and is stored,
	/// while the same event again leaves the team alone.
	/// </summary>
	[Fact]
	public void WizardTowerFreeTicketArrivesAndTicketChangesAreAnnounced()
	{
		PlayerProfile profile = StartUp(true);
		WizardsTower tower = profile.wizardsTower;
		List<int[]> changes = new List<int[]>();
		tower.WizardTowerTicketsChangedEvent += (total, change) => changes.Add(new[] { total, change });

		tower.Update();
		Assert.Equal(0, (int)tower.wizardTowerTickets);
		tower.DeductFromNextTicketTime((float)tower.FreeTicketTimeRemainning().TotalMinutes + 1f);
		tower.Update();
		Assert.Equal(1, (int)tower.wizardTowerTickets);
		Assert.Equal(TimeUtils.ServerTimeUTC.AddHours(24), tower.nextFreeTicketDate, TimeSpan.FromSeconds(1));

		tower.AddWizardTowerTickets(2);
		tower.SubtractWizardTowerTickets(5);
		Assert.Equal(0, (int)tower.wizardTowerTickets);
		Assert.Equal(new[] { new[] { 1, 1 }, new[] { 3, 2 }, new[] { 0, -3 } }, changes);

		GameEvent gameEvent = profile.gameEventManager.GetActiveGameEvent(SKUEventType.WizardsTower);
		tower.floorTeam.Add(new TeamMemberDef());
		tower.CheckGameEvent(gameEvent);
		Assert.Equal("wizardstower-2", tower.currentGameEventSkuId);
		Assert.Empty(tower.floorTeam);
		tower.floorTeam.Add(new TeamMemberDef());
		tower.CheckGameEvent(gameEvent);
		Assert.Single(tower.floorTeam);
	}
}
