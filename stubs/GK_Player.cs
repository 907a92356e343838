// Stand-in for Stan's Assets' GK_Player (not the real plugin): a signed-in Game Center player.
public class GK_Player
{
	public string DisplayName { get; set; }
	public string Id { get; set; }
}
