using System.Collections.Generic;

// Picks the units a skill group applies to, by its selection. Enemies cannot pick an untargetable
// unit, and a single-target pick on enemies must take a unit with aggro when there is one. The
// first pass is strict: melee reaches only the front row, and the lowest-HP ally must be wounded.
// The second pass, tried when the first finds nobody (and used for passives), lets melee reach the
// front-most row that has someone and lets the lowest-HP ally be unhurt.
public class BTargetingModel
{
	public static void GetTargets(BRandom random, BUnitModel owner, BSkillModel skill, List<BUnitModel> targets, SkillApplyToGroup applyGroup, bool firstPass)
	{
		List<BUnitModel> allies = owner.team.units.FindAll(unit => unit.IsAlive());
		List<BUnitModel> enemies = owner.CombatModel.GetEnemyTeam(owner.team).units.FindAll(unit => unit.IsAlive() && unit.stats.untargetableCount <= 0);
		List<BUnitModel> aggro = enemies.FindAll(unit => unit.stats.agroCount > 0);
		List<BUnitModel> singleEnemies = aggro.Count > 0 ? aggro : enemies;

		switch (applyGroup.selection)
		{
		case SelectionFilter.Self:
			targets.Add(owner);
			break;
		case SelectionFilter.AllAllies:
			targets.AddRange(allies);
			break;
		case SelectionFilter.AllEnemies:
			targets.AddRange(enemies);
			break;
		case SelectionFilter.RandomEnemy:
			AddRandom(random, singleEnemies, targets);
			break;
		case SelectionFilter.Melee:
			{
				int frontRow = firstPass ? 0 : int.MaxValue;
				foreach (BUnitModel unit in singleEnemies)
				{
					if (!firstPass && unit.teamMember.row < frontRow)
					{
						frontRow = unit.teamMember.row;
					}
				}
				AddRandom(random, singleEnemies.FindAll(unit => unit.teamMember.row == frontRow), targets);
			}
			break;
		case SelectionFilter.LowestHPAlly:
			{
				BUnitModel lowest = null;
				foreach (BUnitModel unit in allies)
				{
					if ((!firstPass || unit.HPPercent < 1) && (lowest == null || unit.HPPercent < lowest.HPPercent))
					{
						lowest = unit;
					}
				}
				if (lowest != null)
				{
					targets.Add(lowest);
				}
			}
			break;
		case SelectionFilter.DeadAlly:
			AddRandom(random, owner.team.units.FindAll(unit => !unit.IsAlive()), targets);
			break;
		}
	}

	static void AddRandom(BRandom random, List<BUnitModel> candidates, List<BUnitModel> targets)
	{
		if (candidates.Count > 0)
		{
			targets.Add(candidates[random.Range(0, candidates.Count)]);
		}
	}
}
