using System;

public class FeatureUnlockedDialog : Menu
{
	public void Open()
	{
		throw new NotImplementedException();
	}
}
