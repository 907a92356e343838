using Secure;

/// <summary>
/// One reward of a LootSet: an amount of one kind of thing, given to the profile by Award.
/// </summary>
public abstract class Loot
{
	public int amount;

	public abstract string GetName();

	public abstract void Award(PlayerProfile profile);

	public abstract LootDef ToDef();

	public string GetDescription()
	{
		return amount.ToString("N0") + " " + GetName();
	}
}
