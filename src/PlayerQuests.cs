using System;

// Progress of the player's quests.
[Serializable]
public class PlayerQuests
{
	public bool joinedAGuild;
	public int equipmentEnchanted;

	public void JoinedAGuild()
	{
		joinedAGuild = true;
	}

	public void EnchantEquipment()
	{
		equipmentEnchanted++;
	}
}
