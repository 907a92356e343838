/*
 * Tracks a player's hero-battle economy: guild marks, battle keys, chests by rarity, refilling
 * battle tickets, and a short history of recent battles. Validate must run before the methods that
 * use profile or data, because it stores both references. Guild marks are kept on a remote wallet.
 * Local changes reach tempGuildMarks only after the wallet call reports success, so tempGuildMarks
 * holds the last confirmed balance. Tickets refill over time: UseBattleTicket starts the timer and
 * Update grants every period that has passed since. Valor and prestige are not stored here; they
 * are read from and added to the matching active game event.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Renromex.Framework.Utils;
using Renromex.LiNK;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;
using Secure;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HeroBattleData
{
	[NonSerialized]
	[JsonIgnore]
	private PlayerProfile profile;

	[NonSerialized]
	[JsonIgnore]
	private DataAsset data;

	public List<GuildShopItem> guildShopItemData;

	/// <summary>
	/// Holds one count per chest rarity, indexed by the rarity cast to int; Init and Validate
	/// create exactly three entries.
	/// </summary>
	public List<ObscuredInt> battleChestCounts;

	public int battleTierSeen;

	public List<BattleHistory> battleHistory;

	/// <summary>
	/// Upper bound on battleHistory length; AddBattleHistory drops the oldest entry once it is
	/// exceeded.
	/// </summary>
	public static int maxBattleHistoryStored = 6;

	public ObscuredInt guildMarks = 0;

	[NonSerialized]
	[JsonIgnore]
	public ObscuredInt tempGuildMarks = 0;

	public ObscuredInt battleKeys = 0;

	public DateTime guildShopRefreshTime = DateTime.MinValue;

	public ObscuredInt battleTickets = 0;

	public DateTime nextTicketTime = DateTime.MinValue;

	public ObscuredInt totalWins = 0;

	public ObscuredInt totalGames = 0;

	public void Init()
	{
		guildShopItemData = new List<GuildShopItem>();
		battleChestCounts = new List<ObscuredInt>
		{
			0,
			0,
			0
		};
		battleTickets = SKUSettings.Instance.pvpConfig.MaxBattles;
	}

	/// <summary>
	/// When a locally saved guildMarks value is positive, it is pushed as an absolute wallet
	/// balance. Only after the upload succeeds is it moved into tempGuildMarks and the local field
	/// cleared to zero, so a failed upload keeps the marks for the next try. Otherwise the wallet
	/// balance is fetched into tempGuildMarks.
	/// </summary>
	public void Validate(PlayerProfile profile, DataAsset data)
	{
		this.profile = profile;
		this.data = data;
		if (guildShopItemData == null)
		{
			guildShopItemData = new List<GuildShopItem>();
		}
		if (battleChestCounts == null)
		{
			battleChestCounts = new List<ObscuredInt>
			{
				0,
				0,
				0
			};
		}
		if (battleHistory == null)
		{
			battleHistory = new List<BattleHistory>();
		}
		if ((int)guildMarks > 0)
		{
			SetGuildMarksWallet(guildMarks, delegate(bool uploaded)
			{
				if (uploaded)
				{
					tempGuildMarks = guildMarks;
					guildMarks = 0;
				}
			});
		}
		else
		{
			GetGuildMarksWallet(delegate(int guildmarks, bool valid)
			{
				if (valid)
				{
					tempGuildMarks = (ObscuredInt)guildmarks;
				}
			});
		}
	}

	/// <summary>
	/// Negative amounts are ignored. tempGuildMarks grows only once the wallet confirms the
	/// addition, so a failed call leaves both sides unchanged.
	/// </summary>
	public void AddGuildMarks(int amount)
	{
		if (amount < 0)
		{
			return;
		}
		AddGuildMarksWallet(amount, delegate(bool valid)
		{
			if (valid)
			{
				tempGuildMarks += amount;
			}
		});
	}

	/// <summary>
	/// The wallet is sent the negated amount, and callback always receives the wallet result. A
	/// negative amount reports false at once, without any wallet call.
	/// </summary>
	public void SubtractGuildMarks(int amount, Action<bool> callback)
	{
		if (amount < 0)
		{
			callback(false);
			return;
		}
		AddGuildMarksWallet(amount * -1, delegate(bool valid)
		{
			if (valid)
			{
				tempGuildMarks -= amount;
				if ((int)tempGuildMarks < 0)
				{
					Debug.LogError("GuildMarks went under zero, please check your conditions!");
				}
			}
			callback(valid);
		});
	}

	public void AddBattleKeys(int amount)
	{
		if (amount >= 0)
		{
			battleKeys += amount;
		}
	}

	public void SubtractBattleKeys(int amount)
	{
		if (amount >= 0)
		{
			battleKeys -= amount;
			if ((int)battleKeys < 0)
			{
				Debug.LogError("BattleKeys went under zero, please check your conditions!");
			}
		}
	}

	/// <summary>
	/// Valor is the score of the active HeroBattle game event. With no active event it is dropped
	/// here and reads as 0 in GetValor.
	/// </summary>
	public void AddValor(int amount)
	{
		GameEvent activeGameEvent = profile.gameEventManager.GetActiveGameEvent(SKUEventType.HeroBattle);
		if (activeGameEvent != null)
		{
			activeGameEvent.AddScore(amount);
		}
	}

	public int GetValor()
	{
		GameEvent activeGameEvent = profile.gameEventManager.GetActiveGameEvent(SKUEventType.HeroBattle);
		if (activeGameEvent != null)
		{
			return (int)activeGameEvent.score;
		}
		return 0;
	}

	/// <summary>
	/// Prestige counts only while an event is active and the player is in a guild. SavePlayerInfo
	/// then publishes the new value; GetPrestige below does not check guild membership.
	/// </summary>
	public void AddPrestige(int amount)
	{
		GameEvent activeGameEvent = profile.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige);
		if (activeGameEvent != null && profile.guildData.IsInGuild())
		{
			activeGameEvent.AddScore(amount);
			GuildMember.SavePlayerInfo();
		}
	}

	public int GetPrestige()
	{
		GameEvent activeGameEvent = profile.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige);
		if (activeGameEvent != null)
		{
			return (int)activeGameEvent.score;
		}
		return 0;
	}

	/// <summary>
	/// Shop purchase state is kept per guild, so switching guilds clears it and saves the profile.
	/// </summary>
	public void ChangeGuild(string newGuildID)
	{
		guildShopItemData = new List<GuildShopItem>();
		profile.Save(false);
	}

	/// <summary>
	/// Searches by SKU id and re-applies the SKU definition to the match before returning it.
	/// Without createIfMissing, an unknown SKU returns null; with it, a new entry is added to the
	/// list.
	/// </summary>
	public GuildShopItem GetGuildShopItemDataForSku(SKUGuildShopItem skuItem, bool createIfMissing)
	{
		foreach (GuildShopItem item in guildShopItemData)
		{
			if (item.skuID == skuItem.id)
			{
				item.InitSkuDef(skuItem);
				return item;
			}
		}
		if (createIfMissing)
		{
			GuildShopItem guildShopItem = new GuildShopItem();
			guildShopItem.skuID = skuItem.id;
			guildShopItem.InitSkuDef(skuItem);
			guildShopItemData.Add(guildShopItem);
			return guildShopItem;
		}
		return null;
	}

	public void AddBattleChests(BattleChestRarity rarity, int qty = 1)
	{
		battleChestCounts[(int)rarity] = battleChestCounts[(int)rarity] + qty;
	}

	/// <summary>
	/// Logs but still decrements when the count is already zero, so the count can go negative.
	/// </summary>
	private void SubtractBattleChest(BattleChestRarity rarity)
	{
		if ((int)battleChestCounts[(int)rarity] <= 0)
		{
			Debug.LogError("Warning! Using a Battle Chest when you have none of that rarity left, check your code!");
		}
		battleChestCounts[(int)rarity] = battleChestCounts[(int)rarity] - 1;
	}

	/// <summary>
	/// The chest count and the key cost are deducted and the profile saved before the loot is
	/// rolled and returned.
	/// </summary>
	public LootSet OpenBattleChest(BattleChestRarity rarity)
	{
		BattleChestData battleChestData = data.def.formulas.GetBattleChestData(rarity);
		SubtractBattleChest(rarity);
		SubtractBattleKeys(battleChestData.keyCost);
		profile.Save(false);
		return battleChestData.RollLoot();
	}

	/// <summary>
	/// The refill timer starts only when the player drops from full to one below the maximum. For
	/// example, with a maximum of 5, using a ticket at 5 leaves 4; since 4 + 1 == 5, nextTicketTime
	/// is set to now plus RefreshBattlesTime hours. Uses at 4 or fewer leave the running timer
	/// alone.
	/// </summary>
	public void UseBattleTicket()
	{
		if ((int)battleTickets <= 0)
		{
			Debug.LogWarning("Using a Battle Ticket without actually having one to use, please check your conditions.");
			return;
		}
		battleTickets--;
		if ((int)battleTickets + 1 == (int)SKUSettings.Instance.pvpConfig.MaxBattles)
		{
			nextTicketTime = TimeUtils.ServerTimeUTC + TimeSpan.FromHours(SKUSettings.Instance.pvpConfig.RefreshBattlesTime);
		}
	}

	/// <summary>
	/// Amounts of zero or less are ignored, and the result is clamped to the maximum. For example,
	/// with a maximum of 5, holding 3 and adding 4 gives 7, which is cut back to 5.
	/// </summary>
	public void AddBattleTickets(int amount)
	{
		if (amount <= 0)
		{
			return;
		}
		battleTickets += amount;
		if ((int)battleTickets >= (int)SKUSettings.Instance.pvpConfig.MaxBattles)
		{
			battleTickets = SKUSettings.Instance.pvpConfig.MaxBattles;
		}
	}

	public void AddMaxBattleTickets()
	{
		AddBattleTickets(SKUSettings.Instance.pvpConfig.MaxBattles);
	}

	public bool HasMaxBattleTickets()
	{
		return (int)battleTickets >= (int)SKUSettings.Instance.pvpConfig.MaxBattles;
	}

	public void Update()
	{
		// Catches up on every refill period that has passed. For example, with a 4 hour refill and
		// the timer due 9 hours ago, ticketsEarned = 1 + 9/4 = 3 tickets. nextTicketTime then moves forward
		// 12 hours, to 3 hours from now, so the leftover time still counts.
		if ((int)battleTickets < (int)SKUSettings.Instance.pvpConfig.MaxBattles && nextTicketTime <= TimeUtils.ServerTimeUTC)
		{
			int ticketsEarned = 1 + (int)((TimeUtils.ServerTimeUTC - nextTicketTime).TotalHours / (double)SKUSettings.Instance.pvpConfig.RefreshBattlesTime);
			AddBattleTickets(ticketsEarned);
			nextTicketTime = nextTicketTime.AddHours(ticketsEarned * SKUSettings.Instance.pvpConfig.RefreshBattlesTime);
			profile.Save(false);
		}
	}

	/// <summary>
	/// Adds value minutes to the timer, so a negative value brings the next ticket forward.
	/// </summary>
	public void SetNextTicketTimeVideoReduction(int value)
	{
		nextTicketTime = nextTicketTime.AddMinutes(value);
	}

	public TimeSpan GetTimeUntilNextTicket()
	{
		return TimeUtils.GetTimeRemainning(nextTicketTime);
	}

	/// <summary>
	/// Charges per missing ticket. For example, a cost of 10, a maximum of 5 and 2 tickets held
	/// gives 10 * 3 = 30.
	/// </summary>
	public int GetRefreshBattlesCost()
	{
		return (int)SKUSettings.Instance.pvpConfig.RefreshBattleCost * ((int)SKUSettings.Instance.pvpConfig.MaxBattles - (int)battleTickets);
	}

	/// <summary>
	/// The win and game totals are updated before the record is stored. When a seventh entry is
	/// added against the limit of 6, the entry at index 0, the oldest, is removed.
	/// </summary>
	public void AddBattleHistory(bool won, string otherPlayerLinkID, string otherPlayerName, int otherPlayerKeeperLevel, int currencyGained, int currency2Gained, string replay)
	{
		totalGames++;
		if (won)
		{
			totalWins++;
		}
		BattleHistory battleHistory = new BattleHistory();
		battleHistory.Init();
		battleHistory.type = BattleHistoryType.HeroBattles;
		battleHistory.won = won;
		battleHistory.otherPlayerLinkID = otherPlayerLinkID;
		battleHistory.otherPlayerName = otherPlayerName;
		battleHistory.otherPlayerKeeperLevel = otherPlayerKeeperLevel;
		battleHistory.currencyGained = currencyGained;
		battleHistory.currency2Gained = currency2Gained;
		battleHistory.replay = replay;
		this.battleHistory.Add(battleHistory);
		if (this.battleHistory.Count > maxBattleHistoryStored)
		{
			this.battleHistory.RemoveAt(0);
		}
		profile.Save(false);
	}

	/// <summary>
	/// A null account name reports (0, false) at once, without a request. A successful reply
	/// without a guildMarks key counts as a valid balance of 0.
	/// </summary>
	public void GetGuildMarksWallet(Action<int, bool> completedCallback)
	{
		string walletDataAccountName = BossPortal.GetWalletDataAccountName();
		if (walletDataAccountName == null)
		{
			completedCallback(0, false);
			return;
		}
		NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount.Bank_GetBalances.Call(walletDataAccountName, new string[]
		{
			"UserData"
		}, delegate(HttpError error, Dictionary<string, WalletModel> response)
		{
			if (error == null)
			{
				int walletGuildMarks = 0;
				if (response["UserData"].currencies.ContainsKey("guildMarks"))
				{
					walletGuildMarks = (int)response["UserData"].currencies["guildMarks"];
				}
				completedCallback(walletGuildMarks, true);
			}
			else
			{
				completedCallback(0, false);
			}
		});
	}

	/// <summary>
	/// Sends a change to the current balance, so negative values subtract. Success means only that
	/// no HttpError came back; the boolean response is not checked.
	/// </summary>
	public void AddGuildMarksWallet(int guildMarksDelta, Action<bool> completedCallback)
	{
		string walletDataAccountName = BossPortal.GetWalletDataAccountName();
		if (walletDataAccountName == null)
		{
			completedCallback(false);
			return;
		}
		UserDataWallet<GuildMarksCurrencies<int>> value = new UserDataWallet<GuildMarksCurrencies<int>>(new GuildMarksCurrencies<int>(guildMarksDelta));
		NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount.Bank_AddBalances.Call(walletDataAccountName, value, delegate(HttpError error, bool response)
		{
			if (error == null)
			{
				completedCallback(true);
			}
			else
			{
				completedCallback(false);
			}
		});
	}

	/// <summary>
	/// Unlike AddGuildMarksWallet, this replaces the wallet balance with guildMarksValue instead of
	/// adding to it.
	/// </summary>
	public void SetGuildMarksWallet(int guildMarksValue, Action<bool> completedCallback)
	{
		string walletDataAccountName = BossPortal.GetWalletDataAccountName();
		if (walletDataAccountName == null)
		{
			completedCallback(false);
			return;
		}
		UserDataWallet<GuildMarksCurrencies<int>> value = new UserDataWallet<GuildMarksCurrencies<int>>(new GuildMarksCurrencies<int>(guildMarksValue));
		NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount.Bank_SetBalances.Call(walletDataAccountName, value, delegate(HttpError error, bool response)
		{
			if (error == null)
			{
				completedCallback(true);
			}
			else
			{
				completedCallback(false);
			}
		});
	}
}
