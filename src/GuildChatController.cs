using Secure;
using UnityEngine;

/// <summary>
/// Guild chat: a signed-in player chats in their guild's room while they are a member allowed to chat.
/// </summary>
public class GuildChatController : NKSingleton<GuildChatController>
{
	// The guild whose room the chat is in, or null when the player may not chat.
	public string Room { get; private set; }

	public void PlayerLinkIDOrGuildChanged()
	{
		Renromex.LiNK.LiNKAccount account = NKDontDestroySingleton<TKProfileService>.getSingleton().Player?.LiNKAccount;
		GuildData guildData = PlayerProfile.Instance.guildData;
		Room = account != null && guildData.IsPlayerAllowedToChat() ? guildData.guildID : null;
	}
}
