using System;
using UnityEngine;

public class GuildPane : MonoBehaviour
{
	public delegate void GuildPaneClickedEventHandler(GuildPane pane, Guild guild);

	public event GuildPaneClickedEventHandler GuildPaneClickedEvent;

	public void Init(Guild guild, int rank)
	{
		throw new NotImplementedException();
	}
}
