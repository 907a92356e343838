using System;

public class ArmorClassTypeParser
{
	public static string ToString(ArmorClassType type)
	{
		throw new NotImplementedException();
	}
}
