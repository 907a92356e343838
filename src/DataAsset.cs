using System;

public class DataAsset
{
	public static DataAsset Instance
	{
		get
		{
			throw new NotImplementedException();
		}
	}

	public DataDefAsset def;
}
