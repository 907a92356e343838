using System;
using System.Collections.Generic;
using System.IO;

public class BTurnData
{
	public static void BasicWrite(BinaryWriter writer, List<BTurnData> turns)
	{
		throw new NotImplementedException();
	}

	public static List<BTurnData> BasicRead(BinaryReader reader)
	{
		throw new NotImplementedException();
	}
}
