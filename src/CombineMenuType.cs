/// <summary>
/// The three kinds of combining; GlobalAssetsDef indexes booster sprites by this value.
/// </summary>
public enum CombineMenuType
{
	Hero,
	Weapon,
	Armor,
}
