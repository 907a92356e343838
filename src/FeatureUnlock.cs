using System;

// A feature that a lord level opens; seen once the player has been shown it.
[Serializable]
public class FeatureUnlock
{
	public FeatureUnlockType type;
	public bool unlocked;
	public bool seen;
}
