// Placeholder: LiNKLoginSceneLoader.cs (and LiNKSceneLoader.cs) imports this namespace but uses none of its types;
// this type only makes the namespace exist.
namespace Renromex.LiNK.Profiles.Base
{
	internal static class NamespacePlaceholder
	{
	}
}
