// Stand-in for Stan's Assets' GooglePlayerTemplate (not the real plugin): a signed-in Google Play player.
public class GooglePlayerTemplate
{
	public string name { get; set; }
	public string playerId { get; set; }
}
