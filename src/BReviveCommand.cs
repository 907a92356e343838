public class BReviveCommand : BBaseCommand
{
	public int hp;

	public void Init(int hp)
	{
		this.hp = hp;
	}
}
