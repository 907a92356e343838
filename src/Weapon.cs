using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Persisted weapon, the counterpart of Armor: weaponCode is saved and the def is found again from
/// the data. A weapon adds its damage to the hero's, and attack and defence only by enchanting.
/// </summary>
[Serializable]
public class Weapon : EquippableItem
{
	public WeaponCode weaponCode;

	[NonSerialized, XmlIgnore, JsonIgnore]
	WeaponAsset _weaponDef;
	[XmlIgnore, JsonIgnore]
	public WeaponAsset weaponDef
	{
		get
		{
			// Resolved lazily from the data by weaponCode and then cached, as Armor does.
			if (_weaponDef == null)
				_weaponDef = DataAsset.Instance.def.GetWeapon(weaponCode);
			return _weaponDef;
		}
		set
		{
			_weaponDef = value;
		}
	}

	public void InitDataDef(WeaponAsset weaponDef)
	{
		this.weaponDef = weaponDef;
		minLevel = (weaponDef == null) ? 0 : weaponDef.minLevel;
		craftingRecipeDef = (weaponDef == null) ? null : weaponDef.craftingRecipe;
	}

	[JsonIgnore]
	public override string Name
	{
		get
		{
			return weaponDef.WeaponName;
		}
	}

	public override string GetDescription()
	{
		return weaponDef.Description;
	}

	public override string GetBonusDescription()
	{
		return weaponDef.bonusEffects.GetBonusDescription(level);
	}

	[JsonIgnore]
	public override Sprite Icon
	{
		get
		{
			return weaponDef.icon;
		}
	}

	public float GetDamage()
	{
		return weaponDef.GetDamage(level);
	}

	public override int GetBaseAttack()
	{
		return 0;
	}

	public override int GetBaseDefence()
	{
		return 0;
	}

	public float TotalPropertyValue(BuffPropertyType property)
	{
		return weaponDef.bonusEffects.TotalPropertyValue(property);
	}

	[JsonIgnore]
	public override Rarity Rarity
	{
		get
		{
			return weaponDef.rarity;
		}
	}

	[JsonIgnore]
	public override int ClassType
	{
		get
		{
			return (int)weaponDef.weaponClass;
		}
	}

	public Weapon Clone()
	{
		Weapon clone = new Weapon();
		CloneInto(clone);
		clone.weaponCode = weaponCode;
		clone.weaponDef = weaponDef;
		return clone;
	}

	public override void Write(System.IO.BinaryWriter writer)
	{
		base.Write(writer);
		writer.Write((int)weaponCode);
	}

	public override void Read(System.IO.BinaryReader reader)
	{
		base.Read(reader);
		weaponCode = (WeaponCode)reader.ReadInt32();
	}
}
