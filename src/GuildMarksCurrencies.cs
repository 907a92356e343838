/// <summary>
/// The "guildMarks" currency inside a UserDataWallet payload.
/// </summary>
public class GuildMarksCurrencies<T>
{
	public T guildMarks;

	public GuildMarksCurrencies(T value)
	{
		guildMarks = value;
	}
}
