using System;

public class HeroTypeR
{
	public static string GetString(UnitCode unitCode)
	{
		throw new NotImplementedException();
	}
}
