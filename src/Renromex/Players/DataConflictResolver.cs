namespace Renromex.Players
{
	/// <summary>
	/// Picks which copy of the player's data to keep when the local copy and the server copy
	/// differ; this one keeps the server copy.
	/// </summary>
	public class DataConflictResolver<TData>
	{
		public virtual TData Resolve(TData local, TData remote)
		{
			return remote;
		}
	}
}
