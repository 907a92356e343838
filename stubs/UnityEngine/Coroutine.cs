// Stand-in for the Unity engine's Coroutine (not the real engine): a running IEnumerator stepped by EngineHost.Frame.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object waitFor;
		int yieldFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready
		{
			get
			{
				if (waitFor is Coroutine c)
				{
					return c.done;
				}
				if (waitFor is AsyncOperation operation)
				{
					return operation.isDone;
				}
				return Time.frameCount > yieldFrame && (!(waitFor is WaitForSeconds) || Time.time >= resumeTime);
			}
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					Finish();
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish();
				return;
			}
			waitFor = routine.Current;
			yieldFrame = Time.frameCount;
			if (waitFor is WaitForSeconds wait)
			{
				resumeTime = Time.time + wait.seconds;
			}
			else if (waitFor is IEnumerator nested)
			{
				waitFor = owner.StartCoroutine(nested);
			}
		}

		// Stopping counts as finishing: a coroutine waiting for this one goes on at once.
		internal void Finish()
		{
			if (done)
			{
				return;
			}
			done = true;
			EngineHost.coroutines.Remove(this);
			foreach (Coroutine waiting in EngineHost.coroutines.ToArray())
			{
				if (waiting.waitFor == this && !waiting.done)
				{
					waiting.Step();
				}
			}
		}
	}
}
