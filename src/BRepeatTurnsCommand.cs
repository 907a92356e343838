public class BRepeatTurnsCommand : BBaseCommand
{
	public int count;
	public BSkillModel skill;
	public EffectModelDef effect;
	public int interval;

	public void RepeatInit(int count, BSkillModel skill, EffectModelDef effect, int interval)
	{
		this.count = count;
		this.skill = skill;
		this.effect = effect;
		this.interval = interval;
	}
}
