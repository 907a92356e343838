#pragma warning disable CS8981 // the lower-case name is the one src uses
/// <summary>
/// Single value inside a kj wallet payload.
/// </summary>
public class kv<T>
{
	public T value;

	public kv(T value)
	{
		this.value = value;
	}
}
