using System;
using System.Collections.Generic;

public class BTargetingModel
{
	public static void GetTargets(BRandom random, BUnitModel owner, BSkillModel skill, List<BUnitModel> targets, SkillApplyToGroup applyGroup, bool firstPass)
	{
		throw new NotImplementedException();
	}
}
