// Stand-in for the Unity engine's ToggleGroup (not the real engine): only the type is used; toggles are not linked.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
	}
}
