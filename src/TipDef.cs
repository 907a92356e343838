/// <summary>
/// Holds a tip's text and a minimum lord level.
/// </summary>
public class TipDef
{
	public string TipString;
	public int minLordLevel;
}
