/// <summary>
/// Its Init sets three values and the skill, but not count or interval.
/// </summary>
public class BWardingSpiritsCommand : BRepeatTurnsCommand
{
	public float x;
	public int y;
	public float z;

	public void Init(float x, int y, float z, BSkillModel skill)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.skill = skill;
	}
}
