using System;

public class GuildMember
{
	public static void SavePlayerInfo()
	{
		throw new NotImplementedException();
	}
}
