/// <summary>
/// Keys of EffectModelDef.conditions; GetCondition gives None for a missing key.
/// </summary>
public enum EffectModelConditionParamType
{
	Chance,
	SelfHPLessThanPercent,
	TargetHPLessThanPercent,
}
