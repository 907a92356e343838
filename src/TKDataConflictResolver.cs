using Newtonsoft.Json.Linq;
using Renromex.Players;

/// <summary>
/// Keeps the game save that went further: the one with the higher keeper (lord) level, the server
/// copy on a tie. When the server copy is kept, the profile in memory is read again from it.
/// </summary>
public class TKDataConflictResolver : DataConflictResolver<string>
{
	public static TKDataConflictResolver Instance { get; } = new TKDataConflictResolver();

	public override string Resolve(string local, string remote)
	{
		if (LordLevel(local) > LordLevel(remote))
		{
			return local;
		}
		Secure.PlayerProfile.Release();
		return remote;
	}

	private static int LordLevel(string save)
	{
		JToken level = JObject.Parse(save)["lordLevel"];
		return level == null ? 0 : (int)level;
	}
}
