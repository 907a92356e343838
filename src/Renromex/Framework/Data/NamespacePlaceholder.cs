// Placeholder: SKUGameConfig.cs imports this namespace but uses none of its types;
// this type only makes the namespace exist.
namespace Renromex.Framework.Data
{
	internal static class NamespacePlaceholder
	{
	}
}
