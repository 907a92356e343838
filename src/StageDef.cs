using System;
using System.Collections.Generic;
using System.IO;

public class StageDef
{
	public List<TeamMemberDef> units = new List<TeamMemberDef>();

	public static StageDef Read(BinaryReader reader)
	{
		throw new NotImplementedException();
	}

	public void Write(BinaryWriter writer)
	{
		throw new NotImplementedException();
	}
}
