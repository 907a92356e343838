public class BReduceNextAttackDamageCommand : BBaseCommand
{
	public float reduceNextAttackDamagePercent;
}
