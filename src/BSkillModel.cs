public class BSkillModel
{
	public BUnitModel owner;
	public int activateIndex;
	public SkillAsset skillAsset;
	public BRandom random;
	public int skillLevel;
	public BSkillModelStats stats = new BSkillModelStats();

	public SkillCode SkillCode
	{
		get { return skillAsset.skillCode; }
	}

	public void Init(BUnitModel owner, SkillAsset skillAsset, int skillLevel)
	{
		this.owner = owner;
		this.skillAsset = skillAsset;
		this.skillLevel = skillLevel;
	}

	public float CalcFieldValue(SkillSettingType settingType)
	{
		return skillAsset.settings.Roll(random, settingType, owner.level, skillLevel);
	}
}
