using Renromex.Players;

public class TKDataConflictResolver : DataConflictResolver<string>
{
	public static TKDataConflictResolver Instance { get; } = new TKDataConflictResolver();
}
