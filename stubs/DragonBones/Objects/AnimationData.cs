// Stand-in for DragonBones' AnimationData (not the real library): an animation's timelines by bone name.
using System.Collections.Generic;

namespace DragonBones.Objects
{
	public class AnimationData
	{
		private readonly Dictionary<string, TransformTimeline> timelines = new Dictionary<string, TransformTimeline>();

		public TransformTimeline GetTimeline(string timelineName)
		{
			timelines.TryGetValue(timelineName, out TransformTimeline timeline);
			return timeline;
		}

		public void AddTimeline(TransformTimeline timeline, string timelineName)
		{
			timelines[timelineName] = timeline;
		}
	}
}
