public enum WeaponCode
{
	None,
}
