/// <summary>
/// Kinds of saved battle; hero battles are the only kind.
/// </summary>
public enum BattleHistoryType
{
	HeroBattles,
}
