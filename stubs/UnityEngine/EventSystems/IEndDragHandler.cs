// Stand-in for the Unity engine's IEndDragHandler (not the real engine): told when a drag ends.
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
