public enum EnemyLootDropType
{
	Gold,
}
