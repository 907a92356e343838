using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// One battle: two teams, the seeded random source they share and the battle-wide values the
// skill rules read.
public class BCombatModel
{
	public BRandom random;
	// How long a turn lasts on average, in turns of one unit; stuns are shortened when it is below
	// 1 (BApplySkillModelBuilder). A battle starts at 1.
	public float averageTurnDuration = 1;
	public BTeamModel team1 = new BTeamModel();
	public BTeamModel team2 = new BTeamModel();

	// Builds both teams before any passive is set up, so passives that pick enemies find them; each
	// unit then starts at its def's HP, or full HP when the def gives none.
	public void Init(List<TeamMemberDef> team1Units, List<TeamMemberDef> team2Units, int seed)
	{
		random = new BRandom(seed);
		team1.Init(this, team1Units);
		team2.Init(this, team2Units);
		BPassiveSkillModelBuilder.CreatePassiveStarSkills(team1);
		BPassiveSkillModelBuilder.CreatePassiveStarSkills(team2);
		foreach (BUnitModel unit in team1.units.Concat(team2.units))
		{
			unit.hp = unit.teamMember.hp > 0 ? Mathf.Min(unit.teamMember.hp, unit.maxHP) : unit.maxHP;
		}
	}

	public BTeamModel GetEnemyTeam(BTeamModel team)
	{
		return team == team1 ? team2 : team1;
	}

	public void DebugMessage(string message)
	{
		Debug.Log(message);
	}
}
