using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

[Serializable]
public class AdventureData
{
	public int adventureID;

	[NonSerialized, XmlIgnore, JsonIgnore]
	public AdventureDef adventureDef;

	public void InitDataDef(AdventureDef def)
	{
		adventureDef = def;
		adventureID = def.advId;
	}

	public void ResetModeData()
	{
		throw new NotImplementedException();
	}

	public bool IsModeCompleted(Difficulty difficulty)
	{
		throw new NotImplementedException();
	}

	public bool IsChestAvailable(Difficulty difficulty)
	{
		throw new NotImplementedException();
	}
}
