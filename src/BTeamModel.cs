using System;
using System.Collections.Generic;

public class BTeamModel
{
	public List<BUnitModel> units = new List<BUnitModel>();

	public BUnitModel GetUnit(int row, int column)
	{
		throw new NotImplementedException();
	}

	public void SendUnitsAtCellToGraveyard(int row, int column)
	{
		throw new NotImplementedException();
	}
}
