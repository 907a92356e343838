public class Loot
{
}
