public class CombineDataDef
{
	public int[] levelXP;
}
