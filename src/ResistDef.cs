using System;

public class ResistDef
{
	public float GetResistValue(ResistType type)
	{
		throw new NotImplementedException();
	}

	public float GetResistValue(DamageType type)
	{
		throw new NotImplementedException();
	}
}
