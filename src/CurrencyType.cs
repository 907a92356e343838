// Indexes GlobalAssetsDef.currencySprites by value; USD is paid through the app store.
public enum CurrencyType
{
	Gold,
	Gems,
	Food,
	TrainingPoints,
	USD,
}
