/*
 * Wraps one scene-loading AsyncOperation so that a coroutine can wait on it and a display can read
 * a percentage from it.
 */
using System.Collections;
using UnityEngine;

namespace Renromex.Framework.Utils
{
	public class SceneLoadProgressChecker
	{
		private AsyncOperation _loadingOperation;

		public void startOperation(AsyncOperation operation, bool showWhenLoaded)
		{
			_loadingOperation = operation;
			_loadingOperation.allowSceneActivation = showWhenLoaded;
		}

		public IEnumerator ProgressChecker(string sceneName)
		{
			while (_loadingOperation != null)
			{
				if (_loadingOperation.allowSceneActivation)
				{
					if (_loadingOperation.isDone)
					{
						yield break;
					}
				}
				else
				{
					// Unity holds an operation without activation at 0.9 progress, so that value
					// counts as finished.
					if (_loadingOperation.progress >= 0.9f)
					{
						yield break;
					}
				}

				yield return new WaitForSeconds(0.1f);
			}
		}

		public float getProgress()
		{
			if (_loadingOperation == null)
			{
				return 0f;
			}

			// Both branches reach 1 where waiting stops: 1.0*0.5+0.5 with activation on, and
			// 0.9*0.5+0.55 with it off.
			if (_loadingOperation.allowSceneActivation)
			{
				return _loadingOperation.progress * 0.5f + 0.5f;
			}
			else
			{
				return _loadingOperation.progress * 0.5f + 0.55f;
			}
		}

		public void showLoadedLevel()
		{
			if(_loadingOperation != null)
			{
				_loadingOperation.allowSceneActivation = true;
			}
		}

	}
}
