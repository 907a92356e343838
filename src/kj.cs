#pragma warning disable CS8981 // the lower-case name is the one src uses
/// <summary>
/// Wallet payload wrapper around one value (HeroBattleData stores guild marks this way).
/// </summary>
public class kj<T>
{
	public T value;

	public kj(T value)
	{
		this.value = value;
	}
}
