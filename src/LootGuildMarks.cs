public class LootGuildMarks : Loot
{
}
