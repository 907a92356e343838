/// <summary>
/// A repeating-turns command that also records its owner and damage type; Init sets the inherited
/// skill field as well.
/// </summary>
public class BDOTCommand : BRepeatTurnsCommand
{
	public BUnitModel owner;
	public DamageType damageType;

	public void Init(BSkillModel skill, BUnitModel owner, DamageType damageType)
	{
		this.skill = skill;
		this.owner = owner;
		this.damageType = damageType;
	}
}
