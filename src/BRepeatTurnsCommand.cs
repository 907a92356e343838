// A command that acts again on later turns, registered with BUnitTurnModel.AddRepeatTurnCommand.
// The skill builder gives (ticks, skill, effect, turns between ticks); the passive builder gives
// (-1, the starting turn before any has run, skill, effect, ticks). The values are kept for the
// battle's turns.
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
