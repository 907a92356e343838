// Stand-in for the Unity engine's Selectable (not the real engine): base of the UI controls; keeps whether the control takes input.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}
}
