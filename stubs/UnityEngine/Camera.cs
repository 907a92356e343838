// Stand-in for the Unity engine's Camera (not the real engine): an orthographic view 10 units high centred on its position; nothing is drawn.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float aspect = Screen.width * rect.width / (Screen.height * rect.height);
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) / (10f * aspect) + 0.5f, (position.y - eye.y) / 10f + 0.5f, position.z - eye.z);
		}
	}
}
