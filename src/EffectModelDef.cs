using System;
using System.Collections.Generic;

public class EffectModelDef
{
	public EffectModelOp op;
	public SkillSettingType mainSkillSetting;
	public SkillSettingType durationSkillSetting;
	public DamageType damageType;
	public List<DamageType> conditionDamageTypes = new List<DamageType>();

	public bool HasParam(EffectModelParamType paramType)
	{
		throw new NotImplementedException();
	}

	public SkillSettingType GetParam(EffectModelParamType paramType)
	{
		throw new NotImplementedException();
	}

	public SkillSettingType GetCondition(EffectModelConditionParamType paramType)
	{
		throw new NotImplementedException();
	}
}
