using System;
using UnityEngine;

public class GuildController : MonoBehaviour
{
	public static GuildSystem guildSystem = new GuildSystem();

	public static GuildController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void OpenMenu(GuildOpenForMenu menu)
	{
		throw new NotImplementedException();
	}
}
