// Stand-in for the Unity engine's IPointerDownHandler (not the real engine): told when the pointer is pressed on the object.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
