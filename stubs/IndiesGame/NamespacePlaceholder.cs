// Stand-in for the namespace of an outside library (not the real code): BuyConfirmDialog.cs imports it but uses none of its types; this type only makes the namespace exist.
namespace IndiesGame
{
	internal static class NamespacePlaceholder
	{
	}
}
