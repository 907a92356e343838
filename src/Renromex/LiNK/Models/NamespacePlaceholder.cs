// Placeholder: Armor.cs imports this namespace but uses none of its types;
// this type only makes the namespace exist.
namespace Renromex.LiNK.Models
{
	internal static class NamespacePlaceholder
	{
	}
}
