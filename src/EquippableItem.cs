/*
 * Holds the per-item progress shared by weapons and armor: level, experience, enchant state and
 * the unit the item is equipped on. The display and stat members are virtual placeholders, and
 * subclasses override them with definition-backed values. Totals, sell value, enchant cost and the
 * enchant upgrade itself combine those overrides with the stored enchant bonus. Progress counters
 * use ObscuredInt, and binary serialization stores only level and enchantAtkDefBonus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Social;
using Newtonsoft.Json;

[Serializable]
public class EquippableItem : Collectable, CombineItem {
	/// <summary>
	/// Unit.EquipWeapon and Unit.EquipArmor set this to the wearer's code, and unequipping resets
	/// it to UnitCode.None.
	/// </summary>
	public UnitCode equippedOn;
	[NonSerialized, XmlIgnore, JsonIgnore]
	public CraftingRecipeDef craftingRecipeDef;

	public ObscuredInt level = 1;
	public ObscuredInt experience = 0;
	
	// all items have enchant and craft defaults, they only become upgradeable when requirements are met
	public ObscuredInt enchantLevel = 0;
	public ObscuredInt enchanterLevel = 0;
	public ObscuredInt enchantAtkDefBonus = 0;
	
	public ObscuredInt minLevel = 1;

	public EquippableItem() {
	}
	
	public int GetEnchantAtkDefBonus() {
		// The stored bonus is capped when read, e.g. a stored 200 yields 150.
		return Math.Min((int)enchantAtkDefBonus, 150);
	}
	
	public UnitCode GetEquippedOn() {
		return equippedOn;
	}
	
	public virtual string Name {
		get {
			return null;
		}
	}
	public virtual string GetDescription() {
		return string.Empty;
	}

	public virtual string GetBonusDescription() {
		return string.Empty;
	}
	
	[XmlIgnore, JsonIgnore]
	public virtual Sprite Icon {
		get {
			return null;
		}
	}
	

	
	/// <summary>
	/// Subclasses supply the base value, e.g. a base of 40 plus an enchant bonus of 12 gives 52.
	/// Without an override the base is -1.
	/// </summary>
	public int GetAttackTotal() {
		return GetBaseAttack() + GetEnchantAtkDefBonus();
	}
	
	public int GetDefenceTotal() {
		return GetBaseDefence() + GetEnchantAtkDefBonus();
	}
	
	public virtual int GetBaseAttack() {
		return -1;
	}
	
	public virtual int GetBaseDefence() {
		return -1;
	}
	
	public virtual string GetClassString() {
		return string.Empty;
	}
	
	public virtual Sprite GetClassIcon() {
		return null;
	}

	[JsonIgnore]
	public int SellValue {
		get {
			int maxPrice = DataAsset.Instance.def.formulas.gameConstants.GetMaxSellPrice(Rarity);
			// craftingRecipeDef is set by a subclass's InitDataDef and must exist before this is
			// read. The recipe value is capped by the rarity maximum, e.g. cap 500 and recipe 620
			// gives 500.
			int craftingSellValue = craftingRecipeDef.GetItemSellValue(level, Rarity);

			return Mathf.Min(maxPrice, craftingSellValue);
		}
	}
	
	public int GetEnchantCost() {
		// if the item is 'uninitialized', which can happen when we are generating it in the PlayerProfile
		// or when we are opening a item room
		// we dont want it to break
		int enchanterLvl = enchanterLevel;
		// A zero enchanter level means the item has never been enchanted. The level is then
		// derived from the current lord level for this calculation only, without being stored.
		if(enchanterLevel == 0)
			enchanterLvl = DataAsset.Instance.def.enchanting.GetEnchanterLevel(Secure.PlayerProfile.Instance.lordLevel);
		
		return DataAsset.Instance.def.enchanting.GetCostToEnchantItem(enchanterLvl, Rarity, enchantLevel);
	}
	
	[JsonIgnore]
	public virtual Rarity Rarity {
		get {
			return Rarity.None;
		}
	}

	
	/// <summary>
	/// The first enchant fixes enchanterLevel from the lord level at that moment, and later
	/// enchants keep it. Analytics records the next enchant level and the cost before the
	/// increment. The bonus is then replaced, not added, with the total for the new enchant level.
	/// </summary>
	public void Enchant() {
		if(enchanterLevel == 0)
			enchanterLevel = DataAsset.Instance.def.enchanting.GetEnchanterLevel(Secure.PlayerProfile.Instance.lordLevel);

		
		if( this is Armor)
			Singleton<AnalyticsManager>.singleton.EnchantItem(Name, ((Armor)this).armorDef.armorClass.ToString(), level, (int)enchantLevel + 1, GetEnchantCost());
		else if(this is Weapon)
			Singleton<AnalyticsManager>.singleton.EnchantItem(Name, ((Weapon)this).weaponDef.weaponClass.ToString(), level, (int)enchantLevel + 1, GetEnchantCost());


		Secure.PlayerProfile.Instance.quests.EnchantEquipment();

		enchantLevel++;
		enchantAtkDefBonus = DataAsset.Instance.def.enchanting.GetEnchantedBonusTotal(enchanterLevel, Rarity, enchantLevel);
	}


	public virtual List<UnitAsset> GetHeroesEquippableBy() {
		return null;
	}


	public virtual int ClassType {
		get {
			return -1;
		}
	}

	public virtual int MaxLevel {
		get {
			return 100;
		}
	}
	
	[JsonIgnore]
	public int Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}
	
	[JsonIgnore]
	public int Experience {
		get {
			return experience;
		}
		set {
			experience = value;
		}
	}

	public float GetBonusMultiplier(CombineItem combineItem) {
		// Gives the same-type combine bonus only when both items report the same ClassType,
		// otherwise 0.
		return (combineItem.ClassType == ClassType) ? 
			DataAsset.Instance.def.formulas.gameConstants.combineSameTypeBonus : 0f ;
	}

	public void CloneInto(EquippableItem target) {
		target.level = level;
		target.experience = experience;
		target.enchantLevel = enchantLevel;
		target.enchanterLevel = enchanterLevel;
		target.enchantAtkDefBonus = enchantAtkDefBonus;
		target.minLevel = minLevel;
		target.equippedOn = equippedOn;
		target.craftingRecipeDef = craftingRecipeDef;
	}
	
	/// <summary>
	/// Experience, enchantLevel, enchanterLevel, minLevel and equippedOn are not part of this
	/// binary form. Read must use the same order.
	/// </summary>
	public virtual void Write(System.IO.BinaryWriter writer) {
		writer.Write((int)level);
		writer.Write((int)enchantAtkDefBonus);
	}
	
	public virtual void Read(System.IO.BinaryReader reader) {
		level = reader.ReadInt32();
		enchantAtkDefBonus = reader.ReadInt32();
	}
}
