/*
 * Models one piece of armor as an equippable item whose name, stats, icon, class and rarity all
 * come from an ArmorSetAsset chosen by armorSetCode. The instance itself keeps only the set code
 * plus the level and enchant progress inherited from EquippableItem. The definition is found in
 * one of two ways: lazily on first access through armorDef, or through InitDataDef, which also
 * copies minLevel and the crafting recipe into the base class. Create reads binary data and then
 * calls InitDataDef, so the item is fully usable afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Proto = Ssg.Proto;
using Social;
using Renromex.LiNK.Models;
using Ssg.Proto;
using Newtonsoft.Json;

[Serializable]
public class Armor : EquippableItem {
	/// <summary>
	/// This code is the only armor-specific value written by Write and read back by Read; every
	/// other armor value comes from the definition it selects.
	/// </summary>
	public ArmorSetCode armorSetCode;

	[NonSerialized, XmlIgnore, JsonIgnore]
	ArmorSetAsset _armorDef;
	[XmlIgnore, JsonIgnore]
	public ArmorSetAsset armorDef {
		get {
			// Looks the definition up from the player profile the first time it is needed. If the
			// lookup returns null, nothing is cached, so the lookup runs again on every access.
			if(_armorDef == null)
				_armorDef = Secure.PlayerProfile.Instance.data.def.GetArmorSet(armorSetCode);
			return _armorDef;
		}
		set {
			_armorDef = value;
		}
	}

	public Armor() : base() {
		
	}

	public void InitDataDef(ArmorSetAsset armorDef) {
		this.armorDef = armorDef;
		// The base class reads minLevel and craftingRecipeDef directly, for example in SellValue,
		// so they are copied here. A null definition gives minLevel 0 and no recipe.
		minLevel = (armorDef == null) ? 0 : armorDef.minLevel;
		craftingRecipeDef = (armorDef == null) ? null : armorDef.craftingRecipe;
	}

	[JsonIgnore]
	public override string Name {
		get {
			return armorDef.ArmorSetName;
		}
	}

	public override string GetDescription() {
		return armorDef.Description;
	}

	public override string GetBonusDescription() {
		return armorDef.bonusEffects.GetBonusDescription(level);
	}
	
	[JsonIgnore]
	public override Sprite Icon {
		get {
			return armorDef.icon;
		}
	}

	public float GetArmor() {
		return armorDef.GetArmor(level);
	}
	
	public string GetArmorString() {
		// Turns the fraction into a percentage string, e.g. GetArmor returning 0.25 gives "25%".
		return (armorDef.GetArmor(level) * 100f) + "%";
	}
	
	public override int GetBaseAttack() {
		return armorDef.GetAttack(level);
	}
	
	public override int GetBaseDefence() {
		return armorDef.GetDefense(level);
	}
	
	public override string GetClassString() {
		return ArmorClassTypeParser.ToString(armorDef.armorClass);
	}
	
	public override Sprite GetClassIcon() {
		// The class enum's integer value is used as an index into armorTypeSprites, so the array
		// order must match the enum order.
		return DataAsset.Instance.def.globalAssets.armorTypeSprites[(int)armorDef.armorClass];
	}

	public float TotalPropertyValue(BuffPropertyType armorProperty) {
		return armorDef.bonusEffects.TotalPropertyValue(armorProperty);
	}

	[JsonIgnore]
	public override Rarity Rarity {
		get {
			return armorDef.rarity;
		}
	}

	public override List<UnitAsset> GetHeroesEquippableBy() {
		return armorDef.GetHeroesEquippableBy();
	}

	[JsonIgnore]
	public override int ClassType {
		get {
			return (int)armorDef.armorClass;
		}
	}
	
	[JsonIgnore]
	public override int MaxLevel {
		get {
			return armorDef.maxLevel;
		}
	}

	/// <summary>
	/// CloneInto copies the shared progress fields. The clone then reuses this instance's
	/// definition reference instead of looking it up again.
	/// </summary>
	public Armor Clone() {
		Armor clone = new Armor();
		CloneInto(clone);
		clone.armorSetCode = armorSetCode;
		clone.armorDef = armorDef;
		return clone;
	}

	/// <summary>
	/// Base fields are written first and the set code last; Read must consume them in the same
	/// order.
	/// </summary>
	public override void Write(System.IO.BinaryWriter writer) {
		base.Write (writer);
		writer.Write((int)armorSetCode);
	}

	public override void Read(System.IO.BinaryReader reader) {
		base.Read (reader);
		armorSetCode = (ArmorSetCode)reader.ReadInt32();
	}

	/// <summary>
	/// Read alone fills only the code, level and bonus, so InitDataDef is called afterwards to
	/// attach the definition, minLevel and recipe.
	/// </summary>
	public static Armor Create(System.IO.BinaryReader reader) {
		Armor armor = new Armor();
		armor.Read(reader);
		armor.InitDataDef(Secure.PlayerProfile.Instance.data.def.GetArmorSet(armor.armorSetCode));
		return armor;
	}
}
