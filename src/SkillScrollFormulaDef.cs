using System;

public class SkillScrollFormulaDef
{
	public int GetScrollXP(SkillScrollType type)
	{
		throw new NotImplementedException();
	}
}
