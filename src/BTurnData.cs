using System.Collections.Generic;
using System.IO;

// What one side chose in one turn of a replay: the unit at this cell used its skill number
// skillIndex (BSkillModel.activateIndex). Replayed with the battle's seed, the choices give the
// same battle again. A side that did nothing in a turn has no entry (null).
public class BTurnData
{
	public int row;
	public int column;
	public int skillIndex;

	public static void BasicWrite(BinaryWriter writer, List<BTurnData> turns)
	{
		writer.Write(turns.Count);
		foreach (BTurnData turn in turns)
		{
			writer.Write(turn != null);
			if (turn != null)
			{
				writer.Write(turn.row);
				writer.Write(turn.column);
				writer.Write(turn.skillIndex);
			}
		}
	}

	public static List<BTurnData> BasicRead(BinaryReader reader)
	{
		List<BTurnData> turns = new List<BTurnData>();
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			BTurnData turn = null;
			if (reader.ReadBoolean())
			{
				turn = new BTurnData();
				turn.row = reader.ReadInt32();
				turn.column = reader.ReadInt32();
				turn.skillIndex = reader.ReadInt32();
			}
			turns.Add(turn);
		}
		return turns;
	}
}
