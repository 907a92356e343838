using System;

public class BSummonCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	public TeamMemberDef BuildTeamMemberDef(int level, UnitCode unitCode, BUnitModel owner)
	{
		throw new NotImplementedException();
	}

	public TeamMemberDef BuildTombstoneTeamMemberDef(int level, UnitCode unitCode, BUnitModel owner)
	{
		throw new NotImplementedException();
	}
}
