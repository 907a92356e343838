public enum ShopTab
{
	None,
}
