// The shop's tabs: None opens no shop, the others sell the currency of their name.
public enum ShopTab
{
	None,
	Gold,
	Gems,
	Food,
	TrainingPoints,
}
