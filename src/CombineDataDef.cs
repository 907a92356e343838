public class CombineDataDef
{
	// The experience of an item booster of level i + 1.
	public int[] levelXP;
}
