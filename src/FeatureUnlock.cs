using System;

[Serializable]
public class FeatureUnlock
{
	public bool unlocked;
}
