using System;
using UnityEngine;

public class SkillCodeParser
{
	// Reads a skill named in gear text: its code written with spaces and in any case, e.g.
	// "last stand" for LastStand. Unknown text is logged and gives None.
	public static SkillCode Parse(string text)
	{
		SkillCode skillCode;
		if(Enum.TryParse(text.Replace(" ", string.Empty), true, out skillCode) && Enum.IsDefined(typeof(SkillCode), skillCode))
		{
			return skillCode;
		}
		Debug.LogError("Invalid skill: " + text);
		return SkillCode.None;
	}
}
