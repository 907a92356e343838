using System;

public class DamageTypeParser
{
	public static DamageType Parse(string text)
	{
		throw new NotImplementedException();
	}

	public static string FormatResistance(DamageType damageType)
	{
		throw new NotImplementedException();
	}
}
