using System;
using System.Collections.Generic;

public class DataDefAsset
{
	public FormulasDef formulas;
	public GlobalAssetsDef globalAssets;
	public EnchantingDef enchanting;
	public HeroicDataDef heroicData;
	public List<CampaignAsset> campaigns = new List<CampaignAsset>();

	public UnitAsset GetUnit(UnitCode unitCode)
	{
		throw new NotImplementedException();
	}

	public UnitAsset GetUnitWithSkill(SkillCode skillCode)
	{
		throw new NotImplementedException();
	}

	public SkillAsset GetSkill(SkillCode skillCode)
	{
		throw new NotImplementedException();
	}

	public ArmorSetAsset GetArmorSet(ArmorSetCode code)
	{
		throw new NotImplementedException();
	}

	public AdventureDef GetAdventure(int adventureId)
	{
		throw new NotImplementedException();
	}

	public List<TipDef> GetUnlockedTips(int lordLevel)
	{
		throw new NotImplementedException();
	}
}
