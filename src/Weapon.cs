using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

[Serializable]
public class Weapon : EquippableItem
{
	public WeaponCode weaponCode;

	[XmlIgnore, JsonIgnore]
	public WeaponAsset weaponDef { get; set; }

	public float TotalPropertyValue(BuffPropertyType property)
	{
		return weaponDef.bonusEffects.TotalPropertyValue(property);
	}

	public float GetDamage()
	{
		throw new NotImplementedException();
	}

	public Weapon Clone()
	{
		Weapon clone = new Weapon();
		CloneInto(clone);
		clone.weaponCode = weaponCode;
		clone.weaponDef = weaponDef;
		return clone;
	}
}
