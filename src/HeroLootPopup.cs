/*
 * A popup that lists a hero's bonus loot chances; SetHeroType fills in the localized headings and
 * two loot lines led by the hero's name.
 */
using UnityEngine;
using TMPro;

public class HeroLootPopup : MonoBehaviour
{
	public TextMeshProUGUI titleTxt;
	public TextMeshProUGUI subTitleTxt;
	public TextMeshProUGUI lootLine1Txt;
	public TextMeshProUGUI lootLine2Txt;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetHeroType(UnitCode heroType)
	{
		titleTxt.text =  Localization.Instance.GetText("HeroLootPopup.Bonus");
		subTitleTxt.text =  Localization.Instance.GetText("HeroLootPopup.ChanceOf");

		UnitAsset unitAsset = DataAsset.Instance.def.GetUnit(heroType);
		string unitName = unitAsset.UnitName;
		// The unit name sits inside a TextMeshPro rich-text color tag so that only the name is
		// tinted, and the localized item label follows after a space.
		lootLine1Txt.text = "<color=#00FF2BFF>" + unitName + "</color> " + Localization.Instance.GetText("HeroLootPopup.SkillScroll");
		lootLine2Txt.text = "<color=#00FF2BFF>" + unitName + "</color> " + Localization.Instance.GetText("HeroLootPopup.SoulStone");
	}
}
