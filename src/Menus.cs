using UnityEngine;

public class Menus : MonoBehaviour
{
	public static Menus Instance { get; private set; }

	public ConfirmDialog confirmDialog;
	public OtherGuildMenu otherGuildMenu;
	public CreateGuildDialog createGuildDialog;
	public MapMenu mapMenu;
	public GameTipsDialog gameTipsDialog;
	public LanguagePickDialog languagePickDialog;
	public ShopItemMenu shopItemMenu;
	public RewardItemsDialog rewardItemsDialog;
	public FeatureUnlockedDialog featureUnlockedDialog;
	public ChestContentsPopup chestContentsPopup;

	private void Awake()
	{
		Instance = this;
	}
}
