using System;

public class BNewTutorialManager
{
	public static void SetNull()
	{
		throw new NotImplementedException();
	}
}
