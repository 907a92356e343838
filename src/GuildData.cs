using System;
using Newtonsoft.Json;
using Secure;
using UnityEngine;

[Serializable]
public class GuildData
{
	public string guildID;
	public bool guildJoinPending;
	public bool acceptedGuildTermsAndConditions = false;
	public bool is13OrOlder;
	public DateTime joinedGuildDate;
	public const int hoursTillCanJoinGuildAgain = 24;
	public DateTime cantJoinGuildUntil;
	public int guildLeaveCount;
	public DateTime cantJoinKickedGuildUntil;
	public string kickedGuildID;

	[NonSerialized,
	JsonIgnore]
	private PlayerProfile profile;

	public void Validate(PlayerProfile profile)
	{
		this.profile = profile;
	}

	/// <summary>
	/// Call this when the user manually leaves their guild. This applies a lock out to guild joining 
	/// </summary>
	public void LeaveGuild()
	{
		guildLeaveCount++;
		// The first voluntary leave has no lockout. The second and later leaves block joining for
		// 24 hours.
		if (guildLeaveCount > 1)
		{
			cantJoinGuildUntil = TimeUtils.ServerTimeUTC + TimeSpan.FromHours(hoursTillCanJoinGuildAgain);
		}
		SetGuildID(null); //Normal leave guild should kick the user right out of the given guild.
	}
	/// <summary>
	/// Call this function everytime a user is kicked out of a guild. Don't call this when a user leaves a guild themselves as this will create a mark against the user.
	/// </summary>
	public void KickedFromGuild(string kickedGuildID)
	{
		this.kickedGuildID = kickedGuildID;
		// The kick lockout uses its own timestamp and remembers the guild, separate from the
		// voluntary-leave lockout.
		cantJoinKickedGuildUntil = TimeUtils.ServerTimeUTC + TimeSpan.FromHours(hoursTillCanJoinGuildAgain);
		SetGuildID(null);
	}

	public void SetGuildID(string guildID, bool joinPending = false)
	{
		// Setting the same ID again does nothing, so none of the side effects below run twice.
		if (this.guildID != guildID)
		{
			this.guildID = guildID;
			guildJoinPending = joinPending;
			joinedGuildDate = TimeUtils.ServerTimeUTC;

			profile.bossPortal.appliedJoinGuildRewards = false;

			profile.heroBattleData.ChangeGuild(guildID);

			// The quest only counts a confirmed join. A pending join is credited later in
			// GuildJoinRequestAccepted.
			if (guildID != null && guildJoinPending == false)
			{
				profile.quests.JoinedAGuild();
			}


			if (GuildChatController.Instance != null)
			{
				GuildChatController.Instance.PlayerLinkIDOrGuildChanged();
			}


			//Reset prestige score on event ...
			GameEvent prestigeGameEvent = PlayerProfile.Instance.gameEventManager.GetActiveGameEvent(SKUEventType.Prestige);
			if (prestigeGameEvent != null)
			{
				// Any guild change, including leaving, zeroes the active prestige event score.
				prestigeGameEvent.score = 0;
			}


			GuildMember.SavePlayerInfo();
			profile.Save(true);
		}
	}

	public void GuildJoinRequestAccepted()
	{
		guildJoinPending = false;
		profile.quests.JoinedAGuild();

		if (GuildChatController.Instance != null)
		{
			GuildChatController.Instance.PlayerLinkIDOrGuildChanged();
		}

		GuildMember.SavePlayerInfo();
		profile.Save(true);
	}

	public bool IsInGuild()
	{
		// A pending join request does not count as membership for events or chat.
		return guildID != null && guildJoinPending == false;
	}

	public bool IsPlayerAllowedToChat()
	{
		if (IsInGuild())
		{
			// Chat also requires the age flag in addition to membership.
			if (is13OrOlder == true)
			{
				return true;
			}
		}

		return false;
	}
}
