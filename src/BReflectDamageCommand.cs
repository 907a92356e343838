/// <summary>
/// Each apply appends a reflect entry with this amount, damage type and percent flag to the unit's
/// reflect list, so several reflects stack.
/// </summary>
public class BReflectDamageCommand : BBaseCommand
{
	public float amount;
	public DamageType damageType;
	public bool isPercent;

	public void Init(float amount, DamageType damageType, bool isPercent)
	{
		this.amount = amount;
		this.damageType = damageType;
		this.isPercent = isPercent;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.reflectAttacks.Add(new BUnitModelStatsReflect { amount = amount, damageType = damageType, isPercent = isPercent });
	}
}
