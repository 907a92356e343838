/// <summary>
/// Flat or fractional reflected damage tied to one damage type.
/// </summary>
public class BUnitModelStatsReflect
{
	public bool isPercent;
	public float amount;
	public DamageType damageType;
}
