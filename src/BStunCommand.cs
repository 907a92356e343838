/// <summary>
/// Apply raises the unit's stun count the same way for every stun type.
/// </summary>
public enum BStunType
{
	Freeze,
	Physical,
	Toad,
	Polymorph
}

public class BStunCommand : BBaseCommand
{
	public BStunType stunType;

	public void Init(BStunType stunType)
	{
		this.stunType = stunType;
	}

	public override void Apply(BUnitModel unit)
	{
		unit.stats.stunnedCount++;
	}
}
