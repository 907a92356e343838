using System;

public class PlaySessionConflictScreen
{
	public static bool created;

	public static void Create(bool show)
	{
		throw new NotImplementedException();
	}
}
