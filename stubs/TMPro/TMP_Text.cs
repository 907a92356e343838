// Stand-in for TextMesh Pro's TMP_Text (not the real library): base of the text components; keeps the text, draws nothing.
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}
}
