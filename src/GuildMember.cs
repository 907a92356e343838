using System;
using OnlineService;
using Renromex.LiNK;
using Secure;
using UnityEngine;

/// <summary>
/// The player's record in the online guild service: name, keeper level, prestige, guild and whether
/// the join still waits for acceptance.
/// </summary>
public class GuildMember
{
	// Needs a loaded profile and a signed-in account; a failed upload is logged and tried again with the next save.
	public static void SavePlayerInfo()
	{
		if (!PlayerProfile.Instantiated)
		{
			return;
		}
		TKProfile player = NKDontDestroySingleton<TKProfileService>.getSingleton().Player;
		if (player == null || player.LiNKAccount == null)
		{
			return;
		}

		PlayerProfile profile = PlayerProfile.Instance;
		LiNKAccount account = player.LiNKAccount;
		try
		{
			Guilds.SaveMember(new Guilds.Member()
			{
				LiNKID = account.ID,
				Name = account.DisplayName,
				Level = profile.lordLevel,
				Prestige = profile.heroBattleData.GetPrestige(),
				GuildID = profile.guildData.guildID,
				Pending = profile.guildData.guildJoinPending
			});
		}
		catch (Exception e)
		{
			Debug.LogWarning("Guild member info not saved: " + e.Message);
		}
	}
}
