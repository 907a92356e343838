namespace Renromex.Players
{
	public class DataConflictResolver<TData>
	{
	}
}
