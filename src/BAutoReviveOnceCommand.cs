/// <summary>
/// Sets the HP the unit revives with, replacing any earlier value rather than adding to it.
/// </summary>
public class BAutoReviveOnceCommand : BBaseCommand
{
	public int hp;

	public void Init(int hp)
	{
		this.hp = hp;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.autoReviveHP = hp;
	}
}
