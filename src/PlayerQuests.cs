using System;

[Serializable]
public class PlayerQuests
{
	public void JoinedAGuild()
	{
		throw new NotImplementedException();
	}

	public void EnchantEquipment()
	{
		throw new NotImplementedException();
	}
}
