/*
 * Pairs one unit with the list of commands meant for it.
 */
using System.Collections.Generic;

public class BSkillApplyToUnitModel
{
	public BUnitModel unitModel;
	public List<BBaseCommand> actions = new List<BBaseCommand>();
}
