using Secure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the game tips unlocked at the player's lord level, one text each.
/// </summary>
public class GameTipsDialog : Menu
{
	public Button closeBtn;
	public GameObject content;
	public TextMeshProUGUI tipTxtPrefab;

	private void Awake()
	{
		closeBtn.onClick.AddListener(BackClicked);
	}

	public void Open()
	{
		Show();
		foreach (Transform child in content.transform)
		{
			Destroy(child.gameObject);
		}
		foreach (TipDef tip in DataAsset.Instance.def.GetUnlockedTips((int)PlayerProfile.Instance.lordLevel))
		{
			TextMeshProUGUI tipTxt = Instantiate(tipTxtPrefab);
			tipTxt.transform.SetParent(content.transform, false);
			tipTxt.text = tip.TipString;
		}
	}
}
