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
	}
}
