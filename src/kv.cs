#pragma warning disable CS8981 // the lower-case name is the one src uses
/// <summary>
/// The "guildMarks" currency inside a kj wallet payload.
/// </summary>
public class kv<T>
{
	public T guildMarks;

	public kv(T value)
	{
		guildMarks = value;
	}
}
