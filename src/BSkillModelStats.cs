// What the owner's passives add to one skill (BUnitModel.FillAllSkills).
public class BSkillModelStats
{
	public float increaseDuration;
	public float increaseDodgeChance;
	public float increaseBonusHealthPercent;
	public float increaseDamage;
	public float increaseDamagePercent;
}
