// Stand-in for the Unity engine's CanvasScaler (not the real engine): keeps the width/height match; nothing is scaled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight { get; set; }
	}
}
