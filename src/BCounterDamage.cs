public class BCounterDamage
{
	public int damage;
}
