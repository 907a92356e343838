public enum ArmorSetCode
{
	None,
}
