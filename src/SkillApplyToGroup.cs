using System.Collections.Generic;

public class SkillApplyToGroup
{
	public List<EffectModelDef> effects = new List<EffectModelDef>();
	// How many times the group is applied; once unless the data says otherwise.
	public int instanceCount = 1;
	public bool optional;
	public List<SkillCode> skills = new List<SkillCode>();
	public SelectionFilter selection;
}
