/*
 * Holds the game definitions loaded from the data file and looks them up by code, ID or lord
 * level. Each single-item lookup scans its list in order and returns the first match, or null when
 * nothing matches.
 */
using System.Collections.Generic;

// The game's definitions, read from Resources/GameData.json (DataAsset).
public class DataDefAsset
{
	public FormulasDef formulas;
	public GlobalAssetsDef globalAssets;
	public EnchantingDef enchanting;
	public HeroicDataDef heroicData;
	public List<CampaignAsset> campaigns = new List<CampaignAsset>();
	public List<UnitAsset> units = new List<UnitAsset>();
	// Skills that no unit has, granted by gear ("... (passive)").
	public List<SkillAsset> gearSkills = new List<SkillAsset>();
	public List<WeaponAsset> weapons = new List<WeaponAsset>();
	public List<ArmorSetAsset> armorSets = new List<ArmorSetAsset>();
	public List<TipDef> tips = new List<TipDef>();
	// The heroes a new player starts with.
	public List<UnitCode> startingHeroes = new List<UnitCode>();
	// lordLevels[n - 1] is the reward for reaching lord level n.
	public List<LordLevelDef> lordLevels = new List<LordLevelDef>();

	public UnitAsset GetUnit(UnitCode unitCode)
	{
		return units.Find(unit => unit.unitCode == unitCode);
	}

	/// <summary>
	/// The first unit in the list that owns the skill, so a skill shared by several units gives the
	/// earliest one.
	/// </summary>
	public UnitAsset GetUnitWithSkill(SkillCode skillCode)
	{
		return units.Find(unit => unit.GetSkill(skillCode) != null);
	}

	/// <summary>
	/// Every unit's skills are searched before gearSkills, so a unit skill wins over a gear skill
	/// with the same code; null if neither has it.
	/// </summary>
	public SkillAsset GetSkill(SkillCode skillCode)
	{
		foreach(UnitAsset unit in units)
		{
			SkillAsset skill = unit.GetSkill(skillCode);
			if(skill != null)
			{
				return skill;
			}
		}
		return gearSkills.Find(skill => skill.skillCode == skillCode);
	}

	public WeaponAsset GetWeapon(WeaponCode code)
	{
		return weapons.Find(weapon => weapon.weaponCode == code);
	}

	public ArmorSetAsset GetArmorSet(ArmorSetCode code)
	{
		return armorSets.Find(armorSet => armorSet.armorSetCode == code);
	}

	/// <summary>
	/// Campaigns are searched in list order, and the first one holding an adventure with this ID
	/// wins.
	/// </summary>
	public AdventureDef GetAdventure(int adventureId)
	{
		foreach(CampaignAsset campaign in campaigns)
		{
			AdventureDef adventure = campaign.adventures.Find(adv => adv.advId == adventureId);
			if(adventure != null)
			{
				return adventure;
			}
		}
		return null;
	}

	/// <summary>
	/// Tips whose minLordLevel is at or below the level; at level 5 a tip with minLordLevel 5 is
	/// included and one with 6 is not.
	/// </summary>
	public List<TipDef> GetUnlockedTips(int lordLevel)
	{
		return tips.FindAll(tip => tip.minLordLevel <= lordLevel);
	}
}
