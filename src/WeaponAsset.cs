using UnityEngine;

public class WeaponAsset
{
	public WeaponCode weaponCode;
	public int minLevel;
	public int maxLevel;
	public string WeaponName;
	public string Description;
	public Sprite icon;
	public Rarity rarity;
	// Written in the data as weapon class text, e.g. "1hs" or "staff" (WeaponClassTypeParser).
	public WeaponClassType weaponClass;
	public GearBonusEffects bonusEffects;
	public CraftingRecipeDef craftingRecipe;
	public float baseDamage;
	public float damagePerLevel;

	// Damage grows by the same amount for every level above 1.
	public float GetDamage(int level)
	{
		return baseDamage + damagePerLevel * (level - 1);
	}
}
