// Stand-in for the Unity engine's ISerializationCallbackReceiver (not the real engine): the stand-in never serializes objects itself, so it never calls these.
namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();

		void OnAfterDeserialize();
	}
}
