// Stand-in for the Unity engine's IBeginDragHandler (not the real engine): told when a drag starts.
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
