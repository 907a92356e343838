/*
 * Groups the commands from a skill by the units they go to.
 */
using System.Collections.Generic;

public class BSkillApplyToModel
{
	public List<BSkillApplyToUnitModel> unitActions = new List<BSkillApplyToUnitModel>();
}
