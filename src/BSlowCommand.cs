/// <summary>
/// Lowers initiative by a flat amount or by a fraction of its current value.
/// </summary>
public class BSlowCommand : BBaseCommand
{
	public float amount;
	public bool isPercent;
	public BSkillModel skill;

	public void Init(float amount, bool isPercent, BSkillModel skill)
	{
		this.amount = amount;
		this.isPercent = isPercent;
		this.skill = skill;
	}

	public override void Apply(BUnitModel unit)
	{
		// With isPercent, amount 0.2 takes initiative 50 down to 40.
		unit.stats.initiative -= isPercent ? unit.stats.initiative * amount : amount;
	}
}
