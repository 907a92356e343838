using System;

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

	public void Init()
	{
		throw new NotImplementedException();
	}
}
