// Values 0 to 28 are tracks that AnimatorHelper refuses to play (none is named in the scripts), so
// the named UI tracks start at 29.
public enum AudioEffectType
{
	UI_CLICK1 = 29,
	UI_CLICK2,
	UI_CLICK3,
	UI_BUY,
	UI_LEVELUP,
	UI_OPENCAMPAIGN,
	UI_UNSELECT1,
}
