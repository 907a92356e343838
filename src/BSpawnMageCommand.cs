using System;

public class BSpawnMageCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	public TeamMemberDef BuildTeamMemberDef(int level, UnitCode unitCode, int row, int column)
	{
		throw new NotImplementedException();
	}
}
