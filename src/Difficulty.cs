/// <summary>
/// Three difficulty levels valued 0 to 2 in declared order.
/// </summary>
public enum Difficulty
{
	Normal,
	Hard,
	Extreme,
}
