/*
 * Holds one use of a skill by its owner. Init sets the owner, skill code and apply index but not
 * skill, and applyToSet starts empty.
 */
using System.Collections.Generic;

public class BApplySkillModel
{
	public BSkillModel skill;
	public BUnitModel owner;
	public SkillCode skillCode;
	public int applySkillIndex;
	public List<BSkillApplyToModel> applyToSet = new List<BSkillApplyToModel>();

	public void Init(BUnitModel skillOwner, SkillCode skillCode, int applySkillIndex)
	{
		this.owner = skillOwner;
		this.skillCode = skillCode;
		this.applySkillIndex = applySkillIndex;
	}
}
