using System;
using System.Collections.Generic;

// What reaching a lord level gives (DataDefAsset.lordLevels).
[Serializable]
public class LordLevelDef
{
	public int rewardFood;
	public int rewardTP;
	public int rewardSP;
	// The most food a keeper of this level can store (Kitchen).
	public int foodStorage;
	public List<FeatureUnlockType> featureUnlocks = new List<FeatureUnlockType>();
}
