// Stand-in for the Unity engine's WaitForSeconds (not the real engine): a coroutine resumes after this much game time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
