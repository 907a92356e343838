using System.Collections.Generic;

public class EffectModelDef
{
	public EffectModelOp op;
	public SkillSettingType mainSkillSetting;
	public SkillSettingType durationSkillSetting;
	public DamageType damageType;
	public List<DamageType> conditionDamageTypes = new List<DamageType>();
	// Extra values by name, each naming the skill setting that holds it. A param may be present
	// with None when only its presence counts (e.g. RandomEffect).
	public Dictionary<EffectModelParamType, SkillSettingType> parameters = new Dictionary<EffectModelParamType, SkillSettingType>();
	public Dictionary<EffectModelConditionParamType, SkillSettingType> conditions = new Dictionary<EffectModelConditionParamType, SkillSettingType>();

	public bool HasParam(EffectModelParamType paramType)
	{
		return parameters.ContainsKey(paramType);
	}

	public SkillSettingType GetParam(EffectModelParamType paramType)
	{
		SkillSettingType settingType;
		return parameters.TryGetValue(paramType, out settingType) ? settingType : SkillSettingType.None;
	}

	public SkillSettingType GetCondition(EffectModelConditionParamType paramType)
	{
		SkillSettingType settingType;
		return conditions.TryGetValue(paramType, out settingType) ? settingType : SkillSettingType.None;
	}
}
