// Which units a skill group applies to; BTargetingModel picks them.
public enum SelectionFilter
{
	// The living enemy a melee attack reaches: front row first.
	Melee,
	// One living enemy at random.
	RandomEnemy,
	// Every living enemy (an area attack, SkillAsset.IsAOEAttack).
	AllEnemies,
	// The skill's owner.
	Self,
	// Every living unit of the owner's team, the owner included.
	AllAllies,
	// The living ally, the owner included, with the lowest share of its max HP.
	LowestHPAlly,
	// A fallen unit of the owner's team (revives); nobody when none has fallen.
	DeadAlly,
}
