using Newtonsoft.Json.Linq;
using Renromex.Players;

/// <summary>
/// Keeps the game save that went further: the one with the higher keeper (lord) level, the server
/// copy on a tie.
/// </summary>
public class TKDataConflictResolver : DataConflictResolver<string>
{
	public static TKDataConflictResolver Instance { get; } = new TKDataConflictResolver();

	public override string Resolve(string local, string remote)
	{
		return LordLevel(local) > LordLevel(remote) ? local : remote;
	}

	private static int LordLevel(string save)
	{
		JToken level = JObject.Parse(save)["lordLevel"];
		return level == null ? 0 : (int)level;
	}
}
