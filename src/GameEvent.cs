/*
 * Tracks one player's progress in a timed reward event: a local score, the leaderboard rank read
 * back from the LiNK score service, and whether the end-of-event reward has been handled. Score
 * changes go through AddScore, which updates the local value, posts to a leaderboard chosen by
 * event type, then saves the profile. RefreshRank fills rank and totalUsers, which the placing and
 * completed-reward methods then read. Most methods read skuEvent, which is not serialized and is
 * attached again by GameEventManager on each lookup.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Renromex.Framework.Utils;
using Renromex.LiNK;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;
using UnityEngine;

[Serializable]
public class GameEvent
{
	public string eventID;
	public ObscuredInt score;
	public ObscuredInt claimedMilestoneCount = 0;

	/// <summary>
	/// Set by SentMailForItem so that later NeedsMailSent calls return false.
	/// </summary>
	public bool eventCompleteProcessed;
	public ObscuredInt rank = -1; //-1 = not ranked, 0+ = players ranking in the event
	public ObscuredInt totalUsers; //if rank = 0 and this = 0 then its unknown how many players participate in the event

	//Don't serialize to XML
	[NonSerialized,
	 XmlIgnore,
	 JsonIgnore] // it's [JsonIgnore] that takes effect, but we remember about Newtonsoft.Json and keep [XmlIgnore] just by the way :)
	public SKURewardEvent skuEvent;

	private const long scoreExpiryTime = 604800000; // 7 days in miliseconds, which is the max time supported by the Link servers.

	public List<SKUEventRewardBracket> GetMilestonesRewardBrackets()
	{
		List<SKUEventRewardBracket> bracts = skuEvent.milestoneRewards;
		return bracts;
	}
	public List<SKUEventRewardBracket> GetCompletedRewardBrackets()
	{
		return skuEvent.completeRewards;
	}

	public TimeSpan GetTimeRemainning()
	{
		return TimeUtils.GetTimeRemainning(skuEvent.endDate);
	}


	public bool HasMilestonesReward()
	{
		if (skuEvent == null)
		{
			return false;
		}
		
		return skuEvent.HasMilestonesReward();
	}

	public bool HasCompletedReward()
	{
		if (skuEvent == null)
		{
			return false;
		}

		return skuEvent.HasCompletedReward();
	}

	public void SetScore(int score)
	{
		// Resetting to zero and then going through AddScore posts and saves the new total. A value
		// of zero or less leaves the score at 0 and skips both the post and the save.
		this.score = 0;
		AddScore(score);
	}

	public void AddScore(int incScore)
	{
		// Non-positive increments are ignored entirely, so nothing is posted or saved.
		if (incScore <= 0)
		{
			return;
		}

		// The local score changes before any server call and stays changed even if posting fails.
		score = score + incScore;

		LiNKAccount account = NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount;
		// Posting happens only for events with a completed reward and a linked account. The
		// profile is saved either way.
		if (HasCompletedReward() && account != null)
		{
			string meta;

			switch (skuEvent.type)
			{
				case SKUEventType.BossPortalPlayers:

					if(!Secure.PlayerProfile.Instance.guildData.IsInGuild())
					{
						break;
					}

					// Each guild gets its own player leaderboard, keyed as eventID, then '_', then
					// the guild ID.
					string playerLeaderboardId = eventID + "_" + Secure.PlayerProfile.Instance.guildData.guildID;

					//Step 1 : Get prior High Score For This User
					account.Scores_GetScores.Call(playerLeaderboardId, new string[] { account.ID }, (HttpError error1, ScoreModel[] response1) =>
					{
						if (error1 == null && response1.Length == 1)
						{
							int hiScore = response1[0].score;
							// A server high score above the local score means local progress was
							// lost. The separate BossRollback score is bumped by 1 to record this.
							if (score < hiScore)
							{
								// We have a ROLLBACK! Update boss roll back to be highest score. This is a bit dodgy but there is no easy way ot control the display.
								account.Scores_Set.Call(eventID + "_BossRollback", 1, string.Empty, "INCREMENT", scoreExpiryTime, (HttpError error2, ScoreModel response2) =>
								{
									if (error2 == null)
									{
										//  Success
									}
								});
							}
						}

						//Step 2 : Update the score
						meta = CreateMeta(Secure.PlayerProfile.Instance.lordLevel, account.DisplayName);

						// Runs inside the lookup callback, so the absolute score is posted with
						// NONE only after the lookup returns, whether or not the lookup succeeded.
						account.Scores_Set_Anon.Call(playerLeaderboardId, account.ID, score, meta, "NONE", scoreExpiryTime, (HttpError error, ScoreModel response) =>
						{
							if (error != null)
							{
								UnityEngine.Debug.LogError("GuildScoreBoard Post Error: " + error);
							}
						});

					});
					break;

				case SKUEventType.BossPortalGuilds:
				case SKUEventType.Prestige:
					if(!Secure.PlayerProfile.Instance.guildData.IsInGuild())
					{
						break;
					}

					Guild guild = GuildController.guildSystem.GetGuildForID(Secure.PlayerProfile.Instance.guildData.guildID);

					meta = CreateMeta(-1, "NotUsed");//If we don't know the guild then suppress the meta 
					// Guild events post under the guild's ID with INCREMENT, sending only this
					// call's increment so that members' contributions add up on the server.
					account.Scores_Set_Anon.Call(eventID, Secure.PlayerProfile.Instance.guildData.guildID, incScore, meta, "INCREMENT", scoreExpiryTime, (HttpError error, ScoreModel response) =>
					{
						if (error != null)
						{
							UnityEngine.Debug.LogError("GuildScoreBoard Post Error: " + error);
						}
					});
					break;

				default:
					meta = CreateMeta(Secure.PlayerProfile.Instance.lordLevel, account.DisplayName);
					// Other events post the player's absolute total under the player's own entry.
					account.Scores_Set.Call(eventID, score, meta, "NONE", scoreExpiryTime,
						(error, response) =>
						{
							if (error != null)
							{
								Debug.LogError("ScoreBoard Post Error: " + error);
							}
						});
					break;
			}


		}

		Secure.PlayerProfile.Instance.Save(false);
	}

	/// <summary>
	/// Packs level and name as "level#name". For example, 12 and "Knight" give "12#Knight".
	/// </summary>
	public static string CreateMeta(int keeperLevel, string username)
	{
		return keeperLevel + "#" + username;
	}

	public static void ExtractMeta(string meta,out int keeperLevel, out string username)
	{
		// Splits at the first '#', so "12#A#B" gives level 12 and name "A#B". With no '#', the
		// whole string is the name and the level is -1. A non-numeric prefix makes int.Parse
		// throw.
		int idx = meta.IndexOf("#");

		if (idx < 0)
		{
			username = meta;
			keeperLevel = -1;
		}
		else
		{
			string keyLevel = meta.Substring(0, idx);
			keeperLevel = int.Parse(keyLevel);

			username = meta.Substring(idx + 1);
		}
	}



	public int GetMilestoneRewardIndex()
	{
		List<SKUEventRewardBracket> bracts = GetMilestonesRewardBrackets();

		// Scans from the last bracket down and returns the first index whose threshold the score
		// reaches. Thresholds 10, 50, 100 with a score of 60 give 1; a score below every threshold
		// gives -1.
		for (int i = bracts.Count - 1; i >= 0; i--)
		{
			SKUEventRewardBracket bract = bracts[i];
			if (score >= bract.threshold)
			{
				return i;
			}
		}

		return -1;
	}

	public bool NeedsMailSent()
	{
		if (HasCompletedReward() == false)
		{
			return false;
		}

		//Only give out completed reward after the date has passed.
		if (eventCompleteProcessed == false && TimeUtils.ServerTimeUTC > skuEvent.endDate)
		{
			return true;
		}

		return false;
	}

	public void SentMailForItem()
	{
		eventCompleteProcessed = true;
	}


	public float GetPlacingPercent()
	{
		// An unranked player, or one with an unknown total, counts as the bottom, 1.0. Otherwise
		// rank is zero-based, so rank 5 of 200 gives 0.025.
		if (rank < 0 || totalUsers == 0)
		{
			return 1.0f;
		}

		float percent = ((float)rank / (float)totalUsers);

		return percent;
	}


	public string GetPlacingPercentStr()
	{
		float playerPerc = GetPlacingPercent();

		// First place gives 0, which is shown as 1% rather than 0%. A value of 0.025 becomes 2.5
		// and rounds up to "3%".
		if (playerPerc == 0.0f)
		{
			playerPerc = .01f;
		}

		return Mathf.CeilToInt(playerPerc * 100.0f) + "%";
	}

	public int GetCompletedRewardIndex()
	{
		// Boss portal events reward by absolute place and all others by placing fraction. Brackets
		// are checked in list order and the first match wins.
		if (DisplayRank())
		{
			if (rank < 0)
			{
				return -1;
			}

			for (int i = 0; i < skuEvent.completeRewards.Count; i++)
			{
				SKUEventRewardBracket bract = skuEvent.completeRewards[i];
				// rank is zero-based, so place is rank+1. With thresholds 1, 3, 10, rank 2 (place
				// 3) gives index 1.
				if ((rank + 1) <= bract.threshold)
				{
					return i;
				}
			}
		}
		else
		{
			float plPer = GetPlacingPercent();

			for (int i = 0; i < skuEvent.completeRewards.Count; i++)
			{
				SKUEventRewardBracket bract = skuEvent.completeRewards[i];
				// Thresholds here are fractions, so 0.025 against 0.01, 0.1, 0.5 gives index 1. An
				// unranked player has 1.0 and matches only a threshold of at least 1.
				if (plPer <= bract.threshold)
				{
					return i;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Updates the ranking stuff
	/// </summary>
	public void RefreshRank(RefreshRankCompleteHandler callback)
    {

        LiNKAccount account = NKDontDestroySingleton<TKProfileService>.getSingleton().Player.LiNKAccount;

        // Without a linked account the callback reports failure at once. On any failure, rank and
        // totalUsers keep their old values.
        if (account == null)
        {
            callback(false, this);
            return;
        }
        switch (skuEvent.type)
        {
            case SKUEventType.BossPortalPlayers:
                if (!Secure.PlayerProfile.Instance.guildData.IsInGuild())
                {
                    callback(false, this);
                    return;
                }

                string HighestscoresId = eventID + "_" + Secure.PlayerProfile.Instance.guildData.guildID;

                // Reads the player's entry on the guild-specific board that AddScore posts to. An
                // empty response means no score yet and is stored as rank -1 and totalUsers 0,
                // reported as success.
                account.Scores_GetRanks.Call(HighestscoresId, new string[] { account.ID }, (error, response) =>
                {
                    if (error != null)
                    {
                        callback(false, this);
                    }
                    else if (response.Length == 0)
                    {
                        totalUsers = 0;
                        rank = -1;
                        callback(true, this);
                    }
                    else
                    {
                        rank = response[0].rank;
                        totalUsers = response[0].total;

                        callback(true, this);
                    }
                });
                break;

            case SKUEventType.BossPortalGuilds:
            case SKUEventType.Prestige:
                if (!Secure.PlayerProfile.Instance.guildData.IsInGuild())
                {
                    callback(false, this);
                    return;
                }

                // Guild events rank the guild's own entry, matching the guild ID that AddScore
                // posts under.
                account.Scores_GetRanks.Call(eventID, new string[] { Secure.PlayerProfile.Instance.guildData.guildID }, (error, response) =>
                {
                    if (error != null)
                    {
                        callback(false, this);
                    }
                    else if (response.Length == 0)
                    {
                        totalUsers = 0;
                        rank = -1;
                        callback(true, this);
                    }
                    else
                    {
                        rank = response[0].rank;
                        totalUsers = response[0].total;

                        callback(true, this);
                    }
                });
                break;

            default:
                // Other events fetch the player's own rank on the eventID board.
                account.Scores_GetRank.Call(eventID, (error, response) =>
                {
                    if (error != null)
                    {
                        callback(false, this);
                    }
                    else
                    {
                        rank = response.rank;
                        totalUsers = response.total;

                        callback(true, this);
                    }
                });
                break;
        }


	}


	public bool DisplayRank()
	{
		// Only these two types reward by place; see GetCompletedRewardIndex.
		return skuEvent.type == SKUEventType.BossPortalGuilds || skuEvent.type == SKUEventType.BossPortalPlayers;
	}

	public bool ForGuilds()
	{
		// These types post and rank under the guild's ID rather than the player's.
		return skuEvent.type == SKUEventType.Prestige || skuEvent.type == SKUEventType.BossPortalGuilds;
	}

	public delegate void RefreshRankCompleteHandler(bool success, GameEvent me);
}
