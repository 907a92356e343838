// Holds another command on a unit for a time; it is registered on the target's turn model when
// made, so the battle can count the time down (and a dodge can take it off again).
public class BDurationCommand : BBaseCommand
{
	public BUnitModel target;
	public BBaseCommand cmd;
	public float duration;

	public void Init(BUnitModel target, BBaseCommand cmd, float duration)
	{
		this.target = target;
		this.cmd = cmd;
		this.duration = duration;
		target.turn.durationCommands.Add(this);
	}

	public override void Apply(BUnitModel unit)
	{
		cmd.Apply(unit);
	}
}
