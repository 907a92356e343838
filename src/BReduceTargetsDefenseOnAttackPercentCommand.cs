public class BReduceTargetsDefenseOnAttackPercentCommand : BBaseCommand
{
	public float percent;

	public void Init(float percent)
	{
		this.percent = percent;
	}
}
