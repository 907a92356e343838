/*
 * Tracks a quantity of scrolls for one skill. Only skillCode, skillScrollType and quantity
 * persist. The owning unit code, the skill definition and the data source are rebuilt by
 * InitDataDef, and GetXPValue turns the scroll type into XP through the stored data's formulas.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
 
[Serializable]
public class SkillScroll : Collectable {
	public SkillCode skillCode;
	public SkillScrollType skillScrollType;
	public int quantity;
	[NonSerialized, XmlIgnore, JsonIgnore]
	public UnitCode unitCode;

	[NonSerialized, XmlIgnore, JsonIgnore]
	public SkillAsset skillDef;

	[NonSerialized, XmlIgnore, JsonIgnore]
	DataAsset data;
	
	public SkillScroll() {
		
	}
	
	public void Init(SkillCode skillCode, SkillScrollType skillScrollType, DataAsset data) {
		this.skillCode = skillCode;
		this.skillScrollType = skillScrollType;
		InitDataDef(data);
	}
	
	public void InitDataDef(DataAsset data) {
		this.data = data;
		// Finds the unit that owns this skill. If there is none, it warns and returns early,
		// leaving skillDef and unitCode unchanged; data has already been stored.
		UnitAsset unitAsset = data.def.GetUnitWithSkill(skillCode);
		if(unitAsset == null){
			Debug.LogWarning("SkillScroll: InitDataDef(): skill scroll ("+skillCode+") data did not find a matching heroDef, did you remove a skill recently?");
			return;
		}
		skillDef = unitAsset.GetSkill(skillCode);
		
		this.unitCode = unitAsset.unitCode;
		// A scroll with no quantity left is never shown as new.
		if(isNew && quantity <= 0)
			isNew = false;
		
		if(skillDef == null){
			Debug.LogWarning("SkillScroll: InitDataDef(): skill scroll ("+skillCode+") data did not find a matching skillDef, did you remove a skill recently?");
		}
	}
	
	public string GetName() {
		return skillDef.SkillName; 
	}
	
	public int GetXPValue() {
		return data.def.formulas.skillScroll.GetScrollXP(skillScrollType);
	}
}
