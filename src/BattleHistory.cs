using System;

/// <summary>
/// One saved hero battle against another player, as HeroBattleData keeps the newest few.
/// </summary>
[Serializable]
public class BattleHistory
{
	public BattleHistoryType type;
	public bool won;
	public string otherPlayerLinkID;
	public string otherPlayerName;
	public int otherPlayerKeeperLevel;
	public int currencyGained;
	public int currency2Gained;
	public string replay;

	/// <summary>
	/// A new entry starts blank; the caller sets every field after this.
	/// </summary>
	public void Init()
	{
	}
}
