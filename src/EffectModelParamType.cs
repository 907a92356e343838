/// <summary>
/// Keys of EffectModelDef.parameters; GetParam gives None for a key the def lacks, and HasParam
/// tests presence alone.
/// </summary>
public enum EffectModelParamType
{
	DealDamageForEachBuffRemoved,
	EachPointOfDefense,
	IncreaseCritHitChance,
	IncreaseDamageByTargetsArmorPercent,
	IncreaseStunnedDamage,
	MoreDamageIfHPLessThan_damage,
	MoreDamageIfHPLessThan_hp,
	MoreDamageIfHPLessThan_hpOfAttacker,
	Penetration,
	RandomEffect,
	RefrectDamage,
	RepeatInterval,
	Undodgeable,
	VampireHeal,
}
