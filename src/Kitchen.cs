/*
 * Food storage size comes from lordLevels[lordLevel - 1], so lord levels start at 1.
 */
using System;

[Serializable]
public class Kitchen
{
	public int GetFoodStorageSize(int lordLevel)
	{
		return DataAsset.Instance.def.lordLevels[lordLevel - 1].foodStorage;
	}
}
