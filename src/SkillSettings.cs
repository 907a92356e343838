// The X, Y and Z values a skill's effects name. Each rolls between min and max, and both ends
// grow by perSkillLevel for every skill level above 1 and by perUnitLevel for every owner level
// above 1. A percent value is a fraction (0.2 is 20%).
public class SkillSettings
{
	public class Setting
	{
		public float min;
		public float max;
		public float perSkillLevel;
		public float perUnitLevel;
		public bool isPercent;
	}

	public Setting x;
	public Setting y;
	public Setting z;

	// None, or a setting the skill does not have, gives null and so a value of 0.
	Setting Get(SkillSettingType settingType)
	{
		switch(settingType)
		{
		case SkillSettingType.X:
			return x;
		case SkillSettingType.Y:
			return y;
		case SkillSettingType.Z:
			return z;
		}
		return null;
	}

	float Growth(Setting setting, int ownerLevel, int skillLevel)
	{
		return setting.perSkillLevel * (skillLevel - 1) + setting.perUnitLevel * (ownerLevel - 1);
	}

	public float Roll(BRandom random, SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		if(Get(settingType) == null)
		{
			return 0;
		}
		return random.Range(MinRoll(settingType, ownerLevel, skillLevel), MaxRoll(settingType, ownerLevel, skillLevel));
	}

	public float MinRoll(SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		Setting setting = Get(settingType);
		return setting == null ? 0 : setting.min + Growth(setting, ownerLevel, skillLevel);
	}

	public float MaxRoll(SkillSettingType settingType, int ownerLevel, int skillLevel)
	{
		Setting setting = Get(settingType);
		return setting == null ? 0 : setting.max + Growth(setting, ownerLevel, skillLevel);
	}

	public bool GetIsPercent(SkillSettingType settingType)
	{
		Setting setting = Get(settingType);
		return setting != null && setting.isPercent;
	}
}
