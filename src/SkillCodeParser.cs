using System;

public class SkillCodeParser
{
	public static SkillCode Parse(string text)
	{
		throw new NotImplementedException();
	}
}
