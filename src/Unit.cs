/*
 * Represents a collected hero, monster or defense. It persists code, type, level, experience,
 * acquire date and skills, and attaches its UnitAsset and equipped items at runtime. Each stat
 * accessor adds a base value from the definition to equipment bonuses and to bonuses from
 * switched-on skills. Equipping and unequipping keep the item's equippedOn in sync and raise
 * EquipmentChangedEvent. Setting Level re-derives skill levels and raises LevelChangedEvent.
 * InitNew or InitDataDef must run after creating or loading a unit so that unitAsset and the skill
 * definitions exist before any stat accessor is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Serialization;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Social;
using Ssg.Proto;
using Newtonsoft.Json;

[Serializable]
public class Unit : Collectable, CombineItem {
	public UnitCode unitCode;
	public UnitType unitType;
	public int uid;
	public ObscuredInt level;
	public ObscuredInt experience;
	/// <summary>
	/// Stamped from server time in InitNew.
	/// </summary>
	public DateTime aquireDate;

	[NonSerialized,XmlIgnore,JsonIgnore]
	public UnitAsset unitAsset;
	[NonSerialized,XmlIgnore,JsonIgnore]
	public Weapon equipedWeapon;
	[NonSerialized,XmlIgnore,JsonIgnore]
	public Armor equipedArmor;
	/// <summary>
	/// Excluded from binary and JSON serialization.
	/// </summary>
	[NonSerialized, JsonIgnore]
	public bool defendingTower;
	public List<Skill> skills = new List<Skill>();
	
	public Unit() {
	}

	public void InitNew(UnitType unitType, UnitCode unitCode, UnitAsset unitAsset) {
		this.unitType = unitType;
		this.unitCode = unitCode;
		this.unitAsset = unitAsset;
		// Assigns the field directly rather than the Level property, so no skill levels are
		// recomputed and no LevelChangedEvent fires here.
		this.level = 1;
		aquireDate = TimeUtils.ServerTimeUTC;
		InitDataDef(unitAsset);
	}

	// all defs that need to be filled out are filled through a call to this.
	// i didnt want to check if the def was null everywhere in accesor methods, so i made this method that get call after creating data from json, xml or from def from create new
	public virtual void InitDataDef(UnitAsset unitAsset, DataAsset data=null) {
		this.unitAsset = unitAsset;

		InitSkillDefs();
	}

	protected virtual void InitSkillDefs() {
		// skills can be null after loading a save
		if(skills == null) {
			skills = new List<Skill>();
		}

		// Merges saved skills with the definition. Each defined skill reuses the saved entry with
		// the same code, or a new entry is added. Saved skills absent from the definition stay in
		// the list but are not re-initialized here.
		List<SkillAsset> defs = this.unitAsset.skills;
		foreach(SkillAsset skillDef in defs) {
			Skill skill = skills.Find((Skill skil) => {
				return skil.skillCode == skillDef.skillCode;
			});


			if(skill == null) {
				skill = new Skill();
				skill.skillCode = skillDef.skillCode;
				skills.Add(skill);
			}
			skill.InitDataDef(skillDef, this);
		}
	}

	public Skill FindSkillThatMatchesSkillCode(SkillCode skillCode) {
		foreach(Skill skill in skills) {
			if(skill.skillCode == skillCode)
				return skill;
		}
		
		return null;
	}

	/// <summary>
	/// Sums the property value from the weapon's and the armor's bonus effects; with nothing
	/// equipped the result is 0.
	/// </summary>
	public float GetEquipmentBuffBonus(BuffPropertyType buffType) {
		float bonus = 0;

		if(equipedWeapon != null) {
			bonus += equipedWeapon.TotalPropertyValue(buffType);
		}

		if(equipedArmor != null) {
			bonus += equipedArmor.TotalPropertyValue(buffType);
		}

		return bonus;
	}

	public float GetEquipmentAttackBonus() {
		float bonus = 0;
		
		if(equipedWeapon != null) {
			bonus += equipedWeapon.GetAttackTotal();
		}
		
		if(equipedArmor != null) {
			bonus += equipedArmor.GetAttackTotal();
		}

		return bonus;

	}
	
	public float GetEquipmentDefenceBonus() {
		float bonus = 0;
		if(equipedWeapon != null) {
			bonus += equipedWeapon.GetDefenceTotal();
		}
		
		if(equipedArmor != null) {
			bonus += equipedArmor.GetDefenceTotal();
		}
		
		return bonus;
	}

	public float GetEquipmentResistBonus(ResistType _resistType) {
		float bonus = 0;
		if(equipedWeapon != null) {
			bonus += equipedWeapon.weaponDef.bonusEffects.GetResistance(DamageTypeUtil.FromResType(_resistType));
		}
		
		if(equipedArmor != null) {
			bonus += equipedArmor.armorDef.bonusEffects.GetResistance(DamageTypeUtil.FromResType(_resistType));
		}
		
		return bonus;
	}

	// attack is the unit base attack plus the equipped items' attack
	public float Attack() {
		// Example: a base of 100 at this level, an equipment total of 30 and a passive bonus of 10
		// gives 140.
		float attack = unitAsset.GetAttack(level);
		attack += AttackBonus();
		return attack;
	}

	public virtual float AttackBonus() {
		float bonus = 0;
		bonus += GetEquipmentAttackBonus();
		bonus += GetPassiveSkillBonus(SkillStatsType.IncAttack);
		return bonus;
	}

	public float Defence() {
		float defence = unitAsset.GetDefense(level);
		defence += DefenceBonus();
		return defence;
	}

	public virtual float DefenceBonus() {
		float bonus = 0;
		bonus += GetEquipmentDefenceBonus();
		bonus += GetPassiveSkillBonus(SkillStatsType.IncDefense);
		return bonus;
	}

	public int MaxHP() {
		int hp = unitAsset.GetMaxHP(level);
		hp += MaxHPBonus();
		return hp;
	}

	public virtual int MaxHPBonus() {
		int bonus = 0;
		// Each part is truncated separately, e.g. 12.7 and 5.9 add 12 + 5 = 17, not 18.
		bonus += (int)GetEquipmentBuffBonus(BuffPropertyType.Health);
		bonus += (int)GetPassiveSkillBonus(SkillStatsType.IncHealth);
		return bonus;
	}

	public float Damage() {
		float damage = 0;
		if(equipedWeapon != null) {
			// With no weapon, damage comes only from buff and skill bonuses.
			damage += equipedWeapon.GetDamage();
		}
		damage += DamageBonus();
		return damage;
	}

	public virtual float DamageBonus() {
		float bonus = 0;
		bonus += GetEquipmentBuffBonus(BuffPropertyType.Damage);
		bonus += GetPassiveSkillBonus(SkillStatsType.IncDamage);
		return bonus;
	}

	public float GetPassiveSkillResBonus(ResistType resType, bool partyOnly=false) {
		float resistBonus = 0;
		
		foreach(Skill skill in this.skills) {
			if(!skill.isOn)
				continue;
			
			// The definition is fetched from the global DataAsset by code rather than read from
			// skill.skillDef.
			SkillAsset skillDef = DataAsset.Instance.def.GetSkill(skill.skillCode);
			if( skillDef.skillType != SkillType.Passive )
				continue;
			
			DamageType dType = DamageTypeUtil.FromResType(resType);
			resistBonus += skillDef.GetResistanceBonus(level, skill.level, dType, partyOnly);
		} 
		
		return resistBonus;
	}
	
	public float GetPassiveSkillBonus(SkillStatsType statType, bool partyOnly=false) {
		float bonus = 0;
		
		foreach(Skill skill in this.skills) {
			if(!skill.isOn)
				continue;
			
			SkillAsset skillDef = DataAsset.Instance.def.GetSkill(skill.skillCode);
			// Unlike GetPassiveSkillResBonus, there is no skill-type filter here; every
			// switched-on skill's GetStatBonus is summed.
			bonus += skillDef.GetStatBonus(level, skill.level, statType, partyOnly, false);
		}
		
		return bonus;
	}

	public float ArmorBonus() {
		float armorBonus = 0;
		armorBonus += GetEquipmentBuffBonus(BuffPropertyType.ArmorPercent);
		armorBonus += GetPassiveSkillResBonus(ResistType.armor);
		return armorBonus;
	}

	public float Armor() {
		// Adds the definition's armor resistance to the equipment ArmorPercent buff and the
		// passive skill armor resistance.
		return Resist.GetResistValue(ResistType.armor) + ArmorBonus();
	}

	public float GetDodgeBonus() {
		float dodgeBonus = 0;
		return dodgeBonus;
	}
	public float GetDodgeChance() {
		return unitAsset.dodgeChance;
	}

	public float GetCritChance() {
		// Example: a base crit chance of 0.05 plus a 0.1 equipment buff gives 0.15.
		float crit = DataAsset.Instance.def.formulas.gameConstants.baseCritChance;
		crit += GetEquipmentBuffBonus(BuffPropertyType.CritChance);
		return crit;
	}

	public float GetCritBonus() {
		float critBonus = GetEquipmentBuffBonus(BuffPropertyType.CritChance);
		return critBonus;
	}

	public bool CanEquipWeapon(Weapon weapon) {
		return (unitAsset.weaponClassType == weapon.weaponDef.weaponClass);
	}
	
	public delegate void EquippmentChangedEventHandler(Weapon equippedWeapon, Armor equippedArmor);
	public event EquippmentChangedEventHandler EquipmentChangedEvent;
	public void EquipWeapon (Weapon weapon) {
		// The previous weapon is unequipped first so its equippedOn is reset. As a result, the
		// event fires twice: once with no weapon and once with the new one. CanEquipWeapon is not
		// checked here.
		UnEquipWeapon();
		equipedWeapon = weapon;
		weapon.equippedOn = unitCode;
		if(EquipmentChangedEvent != null) {
			EquipmentChangedEvent(equipedWeapon, equipedArmor);
		}
	}
	
	public void UnEquipWeapon () {
		// The event is raised even when no weapon was equipped.
		if(equipedWeapon != null) {
			equipedWeapon.equippedOn = UnitCode.None;
		}
		
		equipedWeapon = null;
		if(EquipmentChangedEvent != null) {
			EquipmentChangedEvent(equipedWeapon, equipedArmor);
		}
	}
	
	public bool CanEquipArmor(Armor armor) {
		return (unitAsset.armorClassType == armor.armorDef.armorClass);
	}
	
	public void EquipArmor (Armor armor) {
		UnEquipArmor();
		equipedArmor = armor;
		armor.equippedOn = unitCode;
		if(EquipmentChangedEvent != null) {
			EquipmentChangedEvent(equipedWeapon, equipedArmor);
		}
	}
	
	public void UnEquipArmor () {
		if(equipedArmor != null) {
			equipedArmor.equippedOn = UnitCode.None;
		}
		equipedArmor = null;
		if(EquipmentChangedEvent != null) {
			EquipmentChangedEvent(equipedWeapon, equipedArmor);
		}
	}

	// only monsters and defenses have a sell value
	[JsonIgnore]
	public int SellValue {
		get {
			int maxPrice = DataAsset.Instance.def.formulas.gameConstants.GetMaxSellPrice(Rarity);
			
			if(unitType == UnitType.Monster) {
				// Monster value is level squared times goldMult, truncated and capped. For
				// example, level 10 with goldMult 3 gives 300, and a cap of 250 makes it 250. Unit
				// types other than Monster and Defense return 0.
				return Mathf.Min(maxPrice, (int)(level * level * unitAsset.goldMult));
			} else if(unitType == UnitType.Defense) {
				return Mathf.Min(maxPrice, unitAsset.craftingRecipe.GetItemSellValue(level, Rarity));
			}
			return 0;
		}
	}

	public TeamMemberDef CreateTeamMember(int row, int column) {
		TeamMemberDef def = new TeamMemberDef();
		def.row = row;
		def.column = column;
		def.unitCode = unitCode;
		def.skills = new List<SkillLevelDef>();
		def.level = level;
		def.hp = -1;

		// Empty slots get placeholder items with a None code, so the team member always has a
		// weapon and armor object. Equipped items are cloned, so later changes to them do not
		// alter the team definition.
		if(equipedWeapon == null) {
			def.weapon = new Weapon();
			def.weapon.weaponCode = WeaponCode.None;
		}else {
			def.weapon = equipedWeapon.Clone();
		}
		if(equipedArmor == null) {
			def.armorSet = new Armor();
			def.armorSet.armorSetCode = ArmorSetCode.None;
		}else {
			def.armorSet = equipedArmor.Clone();
		}

		foreach(Skill skill in skills) {
			// Only switched-on skills are carried into the team member.
			if(!skill.isOn)
				continue;
			def.skills.Add(new SkillLevelDef(skill.skillCode, skill.level, skill.skillDef));
		}

		return def;
	}

	// we need this when monsters level up to make higher level monsters have higher level skills (especially the spawnMonster one)
	// cant do this through the unit/monster instance because it doesnt always exist when this needs to happen, for instance in the league
	public void SetMonsterDefenceSkillLevels() {
		// Units of type None are skipped. Monsters use the monster formula and every other type
		// uses the defense formula; all skills get the same level and are switched on.
		if(unitType == UnitType.None)
			return;
		
		int skillLevel;
		if(unitType == UnitType.Monster) {
			skillLevel = DataAsset.Instance.def.formulas.GetMonsterSkillLevel(level);
		} else {
			skillLevel = DataAsset.Instance.def.formulas.GetDefenseSkillLevel(level);
		}
		
		foreach(Skill skill in skills) {
			skill.level = skillLevel;
			skill.isOn = true;
		}
	}

	public Skill GetSkill(SkillCode skillCode) {
		return skills.Find(skill => skill.skillCode == skillCode);
	}

	public List<Skill> GetSkillsOfType(SkillType skillType) {
		List<Skill> list = new List<Skill>();
		foreach(Skill skill in skills) {
			// Relies on skill.skillDef, which InitSkillDefs assigns.
			if(skill.skillDef.skillType == skillType) {
				list.Add(skill);
			}
		}
		return list;
	}

	[JsonIgnore]
	public virtual Sprite Icon {
		get {
			return unitAsset.icon;
		}
	}

	[JsonIgnore]
	public Sprite SmallIcon {
		get {
			return unitAsset.smallIcon;
		}
	}

	[JsonIgnore]
	public string Name {
		get {
			return unitAsset.UnitName;
		}
	}

	[JsonIgnore]
	public Rarity Rarity {
		get {
			return unitAsset.rarity;
		}
	}

	[JsonIgnore]
	public string Description {
		get {
			return unitAsset.Description;
		}
	}

	[JsonIgnore]
	public WeaponClassType WeaponClassType {
		get {
			return unitAsset.weaponClassType;
		}
	}

	[JsonIgnore]
	public ArmorClassType ArmorClassType {
		get {
			return unitAsset.armorClassType;
		}
	}

	[JsonIgnore]
	public float Initiative {
		get {
			return unitAsset.initiative;
		}
	}

	[JsonIgnore]
	public ResistDef Resist {
		get {
			// we dont add bonus values here because it causes issues, we only want to add it in certain instances
			// and since this returns the actual instance of ResistDef when we add the value it affects the unitAsset which is bad
			return unitAsset.resist;
		}
	}
	
	public float GetResistanceTotal(ResistType resType) {
		DamageType dType = DamageTypeUtil.FromResType(resType);
		// Example: a definition value of 0.2 plus 0.1 from equipment and skills gives 0.3.
		return Resist.GetResistValue(dType) + GetResistanceBonus(resType);
	}
	
	public float GetResistanceBonus(ResistType resType) {
		float bonus = GetEquipmentResistBonus(resType);
		bonus += GetPassiveSkillResBonus(resType);
		return bonus;
	}

	public event LevelChangedEventHandler LevelChangedEvent;
	public delegate void LevelChangedEventHandler(int newLevel);
	
	public int Level {
		get {
			return (int)level;
		}
		set {
			// Assigning the current level does nothing. Otherwise skill levels are recomputed
			// before listeners are told the new level.
			if(level != value) {
				level = value;
				SetMonsterDefenceSkillLevels();
				if(LevelChangedEvent != null) {
					LevelChangedEvent((int)level);
				}
			}
		}
	}
	
	[JsonIgnore]
	public int Experience {
		get {
			return (int)experience;
		}
		set {
			experience = value;
		}
	}

	[JsonIgnore]
	public int ClassType {
		get {
			return (int)unitAsset.roleType;
		}
	}
	
	[JsonIgnore]
	public int MaxLevel {
		get {
			return unitAsset.maxLevel;
		}
	}


	public float GetBonusMultiplier(CombineItem combineItem) {
		// Matches units by roleType, giving the same-type combine bonus or 0.
		return (combineItem.ClassType == ClassType) ? 
			DataAsset.Instance.def.formulas.gameConstants.combineSameTypeBonus : 0f ;
	}
}
