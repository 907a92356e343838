// Stand-in for the Unity engine's AsyncOperation (not the real engine): progress rises 0.3 a frame to 0.9, where it holds until activation is allowed; the next frame completes it.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		readonly Action activate;

		internal AsyncOperation(float progress, Action activate)
		{
			this.progress = progress;
			this.activate = activate;
			EngineHost.operations.Add(this);
		}

		public bool isDone { get; private set; }

		public float progress { get; private set; }

		public bool allowSceneActivation { get; set; } = true;

		internal void Advance()
		{
			if (progress < 0.9f)
			{
				progress = Math.Min(0.9f, progress + 0.3f);
			}
			else if (allowSceneActivation)
			{
				EngineHost.operations.Remove(this);
				if (activate != null)
				{
					activate();
				}
				progress = 1f;
				isDone = true;
			}
		}
	}
}
