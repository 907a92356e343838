public class BZeroDefenseCommand : BBaseCommand
{
	public void Init()
	{
	}
}
