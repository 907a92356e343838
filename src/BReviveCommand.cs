/// <summary>
/// Gives a dead unit the stored HP and leaves living units unchanged.
/// </summary>
public class BReviveCommand : BBaseCommand
{
	public int hp;

	public void Init(int hp)
	{
		this.hp = hp;
	}

	public override void Apply(BUnitModel unit)
	{
		if (!unit.IsAlive())
		{
			unit.hp = hp;
		}
	}
}
