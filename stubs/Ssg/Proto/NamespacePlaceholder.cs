// Stand-in for the namespace of an outside protocol library (not the real code): Armor.cs and Unit.cs import it but use none of its types; this type only makes the namespace exist.
namespace Ssg.Proto
{
	internal static class NamespacePlaceholder
	{
	}
}
