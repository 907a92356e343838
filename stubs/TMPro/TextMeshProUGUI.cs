// Stand-in for TextMesh Pro's TextMeshProUGUI (not the real library): a UI text.
namespace TMPro
{
	public class TextMeshProUGUI : TMP_Text
	{
	}
}
