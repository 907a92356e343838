using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One guild in the guilds list: its rank (top ranking only), name, members and prestige. A click
/// reports the pane and its guild.
/// </summary>
public class GuildPane : MonoBehaviour
{
	public delegate void GuildPaneClickedEventHandler(GuildPane pane, Guild guild);

	public event GuildPaneClickedEventHandler GuildPaneClickedEvent;

	public Button button;
	public TextMeshProUGUI lblRank;
	public TextMeshProUGUI lblName;
	public TextMeshProUGUI lblMembers;
	public TextMeshProUGUI lblPrestige;

	Guild guild;

	void Awake()
	{
		button.onClick.AddListener(Clicked);
	}

	// Rank 0 leaves the rank empty.
	public void Init(Guild guild, int rank)
	{
		this.guild = guild;
		lblRank.text = rank > 0 ? rank.ToString() : string.Empty;
		lblName.text = guild.name;
		lblMembers.text = guild.numMembers.ToString();
		lblPrestige.text = guild.prestige.ToString();
	}

	void Clicked()
	{
		if (GuildPaneClickedEvent != null)
		{
			GuildPaneClickedEvent(this, guild);
		}
	}
}
