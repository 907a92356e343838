/// <summary>
/// Holds a team member def and builds monster defs placed at a given cell.
/// </summary>
public class BSpawnMageCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	public TeamMemberDef BuildTeamMemberDef(int level, UnitCode unitCode, int row, int column)
	{
		// The cell is used as given and never checked.
		TeamMemberDef def = BSummonCommand.MonsterDef(level, unitCode);
		def.row = row;
		def.column = column;
		return def;
	}
}
