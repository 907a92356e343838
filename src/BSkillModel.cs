// One skill of a unit in battle, at its skill level; rolls its values with the battle's random
// source.
public class BSkillModel
{
	public BUnitModel owner;
	public int activateIndex;
	public SkillAsset skillAsset;
	public int skillLevel;
	public BSkillModelStats stats = new BSkillModelStats();

	public BRandom random
	{
		get { return owner.random; }
	}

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
