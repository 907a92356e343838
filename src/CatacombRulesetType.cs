/// <summary>
/// Declares no named values, so only a cast can produce one.
/// </summary>
public enum CatacombRulesetType
{
}
