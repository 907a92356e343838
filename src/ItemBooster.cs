/*
 * Represents a combine-only booster that has no definition asset and is described only by combine
 * type, rarity and level. Its icon and experience are read from global data, its sell value is
 * always 0, and it grants the booster combine bonus.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using SimpleJSON;
using Newtonsoft.Json;

[Serializable]
public class ItemBooster : CombineItem {
	public CombineMenuType combineType;
	public Rarity rarity;
	public int level = 0;
	
	/// <summary>
	/// Create does not set this, so it stays 0 unless it is assigned through ClassType.
	/// </summary>
	private int classType = 0;
	
	public ItemBooster() {
		
	}

	public static ItemBooster Create(CombineMenuType combineType, Rarity rarity, int level)
	{
		return new ItemBooster()  {
			combineType = combineType, 
			rarity = rarity,
			level = level,
		};
	}

	[XmlIgnore, JsonIgnore]
	public string Name {
		get {
			return combineType.ToString() + " item booster";
		}
	}
	
	[XmlIgnore, JsonIgnore]
	public Sprite Icon {
		get {
			return DataAsset.Instance.def.globalAssets.GetBoosterSprite(combineType, rarity);
		}
	}
	
	[XmlIgnore, JsonIgnore]
	public Rarity Rarity {
		get {
			return rarity;
		}
	}
	
	[XmlIgnore, JsonIgnore]
	public int MaxLevel {
		get {
			return 50;
		}
	}
	
	[XmlIgnore, JsonIgnore]
	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}
	
	[XmlIgnore, JsonIgnore]
	public int Experience {
		get {
			// Experience is a table lookup rather than a stored value: level n reads levelXP[n-1],
			// so level 1 reads the first entry. The setter discards any assignment.
			return DataAsset.Instance.def.formulas.combineData.levelXP[level-1];
		}
		set {
			// do nothing
		}
	}

	[XmlIgnore, JsonIgnore]
	public int SellValue {
		get {
			return 0;
		}
	}

	[XmlIgnore, JsonIgnore]
	public int ClassType {
		get {
			return classType;
		}
		set {
			classType = value;
		}
	}

	public float GetBonusMultiplier(CombineItem combineItem) {
		// Returns the booster bonus whatever the other item's class type is, unlike units and
		// equipment, which require a matching type.
		return DataAsset.Instance.def.formulas.gameConstants.combineBoosterBonus;
	}
}
