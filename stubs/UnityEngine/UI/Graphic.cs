// Stand-in for the Unity engine's Graphic (not the real engine): base of the drawn UI elements; keeps the colour, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = new Color(1, 1, 1, 1);
	}
}
