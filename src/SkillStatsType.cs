/// <summary>
/// Stat a passive bonus raises; GetStatBonus maps each to an EffectModelOp.
/// </summary>
public enum SkillStatsType
{
	IncAttack,
	IncDefense,
	IncHealth,
	IncDamage,
}
