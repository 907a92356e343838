// Stand-in for the namespace of the SimpleJSON library (not the real code): Armor.cs, EquippableItem.cs, ItemBooster.cs and Unit.cs import it but use none of its types; this type only makes the namespace exist.
namespace SimpleJSON
{
	internal static class NamespacePlaceholder
	{
	}
}
