/// <summary>
/// A bonus value tied to one damage type; Create builds one with both fields set.
/// </summary>
public class DamageTypeBonus
{
	public DamageType damageType;
	public float value;

	public static DamageTypeBonus Create(DamageType damageType, float value)
	{
		DamageTypeBonus bonus = new DamageTypeBonus();
		bonus.damageType = damageType;
		bonus.value = value;
		return bonus;
	}
}
