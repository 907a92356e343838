// Stand-in for the namespace of an outside library (not the real code): SKUGameConfig.cs imports it but uses none of its types; this type only makes the namespace exist.
namespace filoapps
{
	internal static class NamespacePlaceholder
	{
	}
}
