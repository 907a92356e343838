using System;

public class BRandom
{
	public float Range(float min, float max)
	{
		throw new NotImplementedException();
	}

	public int Range(int min, int max)
	{
		throw new NotImplementedException();
	}
}
