using System;
using System.Collections.Generic;

public class BUnitTurnModel
{
	public List<BRepeatTurnsCommand> repeatTurnCommands = new List<BRepeatTurnsCommand>();
	public List<BDurationCommand> durationCommands = new List<BDurationCommand>();
	public List<BBaseCommand> passiveCommands = new List<BBaseCommand>();

	public void AddRepeatTurnCommand(BRepeatTurnsCommand cmd)
	{
		repeatTurnCommands.Add(cmd);
	}

	public void AddPassiveSkillHPTrigger(BBaseCommand cmd, float hpPercent)
	{
		throw new NotImplementedException();
	}

	public void AddStartSkillChanceTrigger(BBaseCommand cmd, float chance)
	{
		throw new NotImplementedException();
	}

	public void AddPassiveTargetCommand(BBaseCommand cmd, BUnitModel target)
	{
		throw new NotImplementedException();
	}
}
