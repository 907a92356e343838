// Stand-in for the Unity engine's UIBehaviour (not the real engine): base of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
