using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

/// <summary>
/// Saved progress of one adventure: which modes (difficulties) are completed. A mode's chest is
/// there to win until the mode is completed.
/// </summary>
[Serializable]
public class AdventureData
{
	public int adventureID;
	// Indexed by (int)Difficulty.
	public bool[] modesCompleted = new bool[3];

	[NonSerialized, XmlIgnore, JsonIgnore]
	public AdventureDef adventureDef;

	public void InitDataDef(AdventureDef def)
	{
		adventureDef = def;
		adventureID = def.advId;
	}

	public void ResetModeData()
	{
		modesCompleted = new bool[3];
	}

	public bool IsModeCompleted(Difficulty difficulty)
	{
		return modesCompleted[(int)difficulty];
	}

	public bool IsChestAvailable(Difficulty difficulty)
	{
		return !modesCompleted[(int)difficulty];
	}
}
