// Indexes GlobalAssetsDef.armorTypeSprites by value (Armor.GetClassIcon).
public enum ArmorClassType
{
	Cloth,
	Leather,
	Plate,
}
