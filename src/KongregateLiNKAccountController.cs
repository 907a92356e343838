using System;

public class KongregateLiNKAccountController
{
	public static void LoginHandler()
	{
		throw new NotImplementedException();
	}
}
