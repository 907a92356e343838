/// <summary>
/// Four roles, numbered 0 to 3 in the order declared.
/// </summary>
public enum RoleType
{
	Warrior,
	Ranger,
	Mage,
	Healer,
}
