using System.Collections.Generic;

// What is registered on a unit for later turns: repeating and timed commands put on it, its
// passive commands, the triggers its passives wait on, and the commands its passives put on
// enemies.
public class BUnitTurnModel
{
	public List<BRepeatTurnsCommand> repeatTurnCommands = new List<BRepeatTurnsCommand>();
	public List<BDurationCommand> durationCommands = new List<BDurationCommand>();
	public List<BBaseCommand> passiveCommands = new List<BBaseCommand>();
	// Applied when the unit's HP falls below hpPercent.
	public List<(BBaseCommand cmd, float hpPercent)> passiveSkillHPTriggers = new List<(BBaseCommand cmd, float hpPercent)>();
	// Applied with this chance when the unit starts a skill.
	public List<(BBaseCommand cmd, float chance)> startSkillChanceTriggers = new List<(BBaseCommand cmd, float chance)>();
	public List<(BBaseCommand cmd, BUnitModel target)> passiveTargetCommands = new List<(BBaseCommand cmd, BUnitModel target)>();

	public void AddRepeatTurnCommand(BRepeatTurnsCommand cmd)
	{
		repeatTurnCommands.Add(cmd);
	}

	public void AddPassiveSkillHPTrigger(BBaseCommand cmd, float hpPercent)
	{
		passiveSkillHPTriggers.Add((cmd, hpPercent));
	}

	public void AddStartSkillChanceTrigger(BBaseCommand cmd, float chance)
	{
		startSkillChanceTriggers.Add((cmd, chance));
	}

	public void AddPassiveTargetCommand(BBaseCommand cmd, BUnitModel target)
	{
		passiveTargetCommands.Add((cmd, target));
	}
}
