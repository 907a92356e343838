// Stand-in for the namespace of an outside social library (not the real code): Armor.cs, EquippableItem.cs and Unit.cs import it but use none of its types; this type only makes the namespace exist.
namespace Social
{
	internal static class NamespacePlaceholder
	{
	}
}
