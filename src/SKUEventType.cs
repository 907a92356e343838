/// <summary>
/// Kinds of SKU event; GetEvents and event campaigns filter by these.
/// </summary>
public enum SKUEventType
{
	AttackTower,
	Catacombs,
	Prestige,
	HeroBattle,
	WizardsTower,
	BossPortal,
	BossPortalGuilds,
	BossPortalPlayers,
	DailyRewards,
}
