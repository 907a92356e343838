/// <summary>
/// Kinds of enemy loot drop; each also names a CurrencyType, though the numeric values differ.
/// </summary>
public enum EnemyLootDropType
{
	Gold,
	Food,
	TrainingPoints,
}
