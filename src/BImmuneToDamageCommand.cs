public class BImmuneToDamageCommand : BBaseCommand
{
	public int turns;

	public void Init(int turns)
	{
		this.turns = turns;
	}
}
