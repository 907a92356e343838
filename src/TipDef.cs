public class TipDef
{
	public string TipString;
}
