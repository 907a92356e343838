// The hero's name as the data gives it.
public class HeroTypeR
{
	public static string GetString(UnitCode unitCode)
	{
		return DataAsset.Instance.def.GetUnit(unitCode).UnitName;
	}
}
