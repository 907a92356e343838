public class WeaponAsset
{
	public WeaponClassType weaponClass;
	public GearBonusEffects bonusEffects;
}
