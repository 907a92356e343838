public enum CurrencyType
{
	USD,
}
