// Indexes GlobalAssetsDef.armorTypeSprites by value (Armor.GetClassIcon). No value is named in the scripts yet.
public enum ArmorClassType
{
}
