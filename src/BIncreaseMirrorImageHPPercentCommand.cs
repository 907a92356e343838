public class BIncreaseMirrorImageHPPercentCommand : BBaseCommand
{
	public float percent;

	public void Init(float percent)
	{
		this.percent = percent;
	}
}
