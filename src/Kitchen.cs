using System;

[Serializable]
public class Kitchen
{
	public int GetFoodStorageSize(int lordLevel)
	{
		throw new NotImplementedException();
	}
}
