using UnityEngine;

// Placed here because NK.Common.Analytics needs a type and OptionsMenu, its only caller, imports
// that namespace.
namespace NK.Common.Analytics
{
	public static class ResourcesHelper
	{
		public static T Load<T>(string path) where T : Object
		{
			return Resources.Load(path) as T;
		}
	}
}
