using System.Collections.Generic;

// One side of a battle. Cells are rows (0 is the front) and columns; a dead unit keeps its cell
// until it is sent to the graveyard.
public class BTeamModel
{
	public BCombatModel CombatModel;
	public List<BUnitModel> units = new List<BUnitModel>();
	public List<BUnitModel> graveyard = new List<BUnitModel>();

	public void Init(BCombatModel combatModel, List<TeamMemberDef> defs)
	{
		CombatModel = combatModel;
		foreach (TeamMemberDef def in defs)
		{
			BUnitModel unit = new BUnitModel();
			unit.Init(this, def);
			units.Add(unit);
		}
	}

	public BUnitModel GetUnit(int row, int column)
	{
		return units.Find(unit => unit.teamMember.row == row && unit.teamMember.column == column);
	}

	public void SendUnitsAtCellToGraveyard(int row, int column)
	{
		List<BUnitModel> atCell = units.FindAll(unit => unit.teamMember.row == row && unit.teamMember.column == column);
		units.RemoveAll(atCell.Contains);
		graveyard.AddRange(atCell);
	}
}
