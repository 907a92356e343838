using System;
using System.Reflection;

public class BBaseCommand
{
	// One line naming the command and its plain values, for the battle debug view.
	public string debugInfo;

	public void UpdateDebugInfo()
	{
		debugInfo = GetType().Name;
		foreach (FieldInfo field in GetType().GetFields())
		{
			object value = field.GetValue(this);
			if (value is int || value is float || value is bool || value is Enum)
			{
				debugInfo += " " + field.Name + "=" + value;
			}
		}
	}

	// Changes the unit as the command's name says; a command that only carries values for the
	// battle to act on changes nothing here.
	public virtual void Apply(BUnitModel unit)
	{
	}
}
