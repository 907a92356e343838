using System;

public class SkillSettings
{
	public float Roll(BRandom random, SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		throw new NotImplementedException();
	}

	public float MinRoll(SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		throw new NotImplementedException();
	}

	public float MaxRoll(SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		throw new NotImplementedException();
	}

	public bool GetIsPercent(SkillSettingType settingType)
	{
		throw new NotImplementedException();
	}
}
