/// <summary>
/// Holds one shared StoreController, created when the class is initialized.
/// </summary>
public class StoreHelper
{
	public static StoreController storeController = new StoreController();
}
