/*
 * Persists a skill's code, level and switch; binary, XML and JSON serialization all skip the
 * asset, which only InitDataDef sets.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

[Serializable]
public class Skill
{
	public SkillCode skillCode;
	public int level;
	public bool isOn;

	[NonSerialized, XmlIgnore, JsonIgnore]
	public SkillAsset skillDef;

	public void InitDataDef(SkillAsset skillDef, Unit unit)
	{
		this.skillDef = skillDef;
	}
}
