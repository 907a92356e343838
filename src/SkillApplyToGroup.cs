using System.Collections.Generic;

public class SkillApplyToGroup
{
	public List<EffectModelDef> effects = new List<EffectModelDef>();
	public int instanceCount;
	public bool optional;
	public List<SkillCode> skills = new List<SkillCode>();
	public SelectionFilter selection;
}
