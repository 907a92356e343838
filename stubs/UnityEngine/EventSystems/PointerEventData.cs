// Stand-in for the Unity engine's PointerEventData (not the real engine): the pointer event passed to the handlers; no fields are read.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}
}
