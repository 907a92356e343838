// Stand-in for TextMesh Pro's TMP_Dropdown (not the real library): a dropdown control; only the type is used (OptionsMenu's field).
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable
	{
	}
}
