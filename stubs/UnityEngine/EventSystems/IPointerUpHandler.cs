// Stand-in for the Unity engine's IPointerUpHandler (not the real engine): told when the pointer is released.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
