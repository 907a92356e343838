using System.Collections.Generic;

public class AdventureDef
{
	// Unique over all campaigns (DataDefAsset.GetAdventure).
	public int advId;
	public string AdventureName;
	// The enemy waves, fought in order.
	public List<StageDef> stages = new List<StageDef>();
}
