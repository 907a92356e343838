// Stand-in for the Unity engine's IPointerExitHandler (not the real engine): told when the pointer leaves the object.
namespace UnityEngine.EventSystems
{
	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
