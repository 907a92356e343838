using System;

public class DamageTypeUtil
{
	public static DamageType FromResType(ResistType resType)
	{
		throw new NotImplementedException();
	}

	public static string DamageTypeToString(DamageType damageType)
	{
		throw new NotImplementedException();
	}
}
