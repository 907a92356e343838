using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menus scene's holder of the shared dialogs, and of the order in which menus were shown.
/// </summary>
public class Menus : NKSingleton<Menus>
{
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

	// The shown menus, oldest first; the last one is on top.
	internal readonly List<Menu> shown = new List<Menu>();
	// The frame whose back key press a menu has answered.
	internal int backFrame = -1;
}
