using System.Collections.Generic;

public class BMirrorImageCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	// A copy of the owner (unit, level, skills and gear) with the given HP, in the first empty cell
	// of the owner's team.
	public TeamMemberDef BuildTeamMemberDef(BUnitModel owner, int hp)
	{
		TeamMemberDef def = new TeamMemberDef();
		def.unitCode = owner.unitCode;
		def.level = owner.level;
		def.hp = hp;
		def.skills = new List<SkillLevelDef>(owner.teamMember.skills);
		def.weapon = owner.teamMember.weapon;
		def.armorSet = owner.teamMember.armorSet;
		BSummonCommand.PlaceInCell(def, owner, false);
		return def;
	}
}
