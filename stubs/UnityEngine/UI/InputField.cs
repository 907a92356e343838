// Stand-in for the Unity engine's InputField (not the real engine): keeps the entered text ("" when empty).
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		private string current = "";

		public string text
		{
			get { return current; }
			set { current = value ?? ""; }
		}
	}
}
