using System;

public class BBaseCommand
{
	public void UpdateDebugInfo()
	{
	}

	public virtual void Apply(BUnitModel unit)
	{
		throw new NotImplementedException();
	}
}
