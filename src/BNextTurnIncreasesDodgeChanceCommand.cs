public class BNextTurnIncreasesDodgeChanceCommand : BBaseCommand
{
	public float nextTurnIncreasesDodgeChance;
}
