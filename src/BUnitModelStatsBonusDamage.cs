/// <summary>
/// Flat or fractional extra damage of one type; Undefined follows the hit.
/// </summary>
public class BUnitModelStatsBonusDamage
{
	public bool isPercent;
	public float amount;
	public DamageType damageType;
}
