using System;
using UnityEngine;

public class GuildChatController : MonoBehaviour
{
	public static GuildChatController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void PlayerLinkIDOrGuildChanged()
	{
		throw new NotImplementedException();
	}
}
