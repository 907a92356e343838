public class BSkillModelStats
{
	public float increaseDuration;
	public float increaseDodgeChance;
	public float increaseBonusHealthPercent;
}
