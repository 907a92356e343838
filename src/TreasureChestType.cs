/// <summary>
/// Has no named members; its default value is plain 0.
/// </summary>
public enum TreasureChestType
{
}
