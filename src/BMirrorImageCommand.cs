using System;

public class BMirrorImageCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	public TeamMemberDef BuildTeamMemberDef(BUnitModel owner, int hp)
	{
		throw new NotImplementedException();
	}
}
