// Stand-in for Unity IAP's IStoreListener (not the real engine): only here so `using UnityEngine.Purchasing;` compiles; purchases go through the game's StoreHelper.
namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
	}
}
