/*
 * Swaps scenes one at a time. LoadLevel starts a coroutine that covers the screen with a
 * transition prefab, unloads the current scene and unused assets, and can show an interstitial. It
 * then loads the target scene and uncovers the screen. The returned SceneLoadProgressChecker is
 * shared with the transition screen, which reads its progress, and with the caller, who can
 * activate a scene loaded with showWhenLoaded false. A request for a different scene stops the
 * running load and takes its place.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renromex.Framework.Utils
{
	public class SceneLoadHelper : NKDontDestroySingleton<SceneLoadHelper>
	{
		private IEnumerator _currentLoadLevelProcessor;
		private string _currentlyLoading = string.Empty;
		private TransitionScreen _transitionWindow;

		public string loadedLevel = null;
		
		protected override void OnInit()
		{
			var windowAsset = Resources.Load("Transition Canvas");
			if (windowAsset != null)
			{
				var windowObj = (GameObject)Object.Instantiate(windowAsset);
				_transitionWindow = windowObj.GetComponent<TransitionScreen>();
				_transitionWindow.transform.SetParent(gameObject.transform, false);
			}
		}

		public SceneLoadProgressChecker LoadLevel(string sceneName, bool showWhenLoaded = true, bool showAdsBetweenTransition = false)
		{
			// Asking again for the scene already in progress returns null and leaves the running
			// load alone.
			if (_currentlyLoading != sceneName)
			{
				if (_currentLoadLevelProcessor != null)
				{
					StopCoroutine(_currentLoadLevelProcessor);
					_currentLoadLevelProcessor = null;
				}
				var checker = new SceneLoadProgressChecker();

				_currentlyLoading = sceneName;
				_currentLoadLevelProcessor = StartLoadLevel(checker, sceneName, showWhenLoaded, showAdsBetweenTransition);
				StartCoroutine(_currentLoadLevelProcessor);
				
				return checker;
			}

			return null;
		}

		private IEnumerator StartLoadLevel(SceneLoadProgressChecker checker, string sceneName, bool showWhenLoaded,
			bool showAdsBetweenTransition)
		{
			if(_transitionWindow != null && showWhenLoaded)
			{
				yield return StartCoroutine(_transitionWindow.show(checker));
			}

			// On the first load the scene to unload is whatever is active; afterwards it is the
			// last scene this helper recorded as loaded.
			if (loadedLevel == null)
			{
				Scene curScene = SceneManager.GetActiveScene();
				loadedLevel = curScene.name;
			}

			var unloadScene = SceneManager.UnloadSceneAsync(loadedLevel);
			while (unloadScene != null)
            {
                if (unloadScene.isDone)
                    break;

                yield return null;
            }

            var unloadAssets = Resources.UnloadUnusedAssets();
            while (unloadAssets != null)
            {
                if (unloadAssets.isDone)
                    break;

                yield return null;
            }

            System.GC.Collect();

            if (showAdsBetweenTransition)
            {
                yield return StartCoroutine(NKDontDestroySingleton<AdsHelper>.getSingleton().ShowInterstitialIfReady());
            }

			// With showWhenLoaded false the new scene waits inactive at 90% and the screen is
			// neither covered nor uncovered here; the caller activates it through the checker.
			checker.startOperation(SceneManager.LoadSceneAsync(sceneName), showWhenLoaded);
			yield return StartCoroutine(checker.ProgressChecker(sceneName));

			if(_transitionWindow != null && showWhenLoaded)
			{
				yield return StartCoroutine(_transitionWindow.hide());
			}
			loadedLevel = _currentlyLoading;
			_currentlyLoading = string.Empty;
			_currentLoadLevelProcessor = null;
		}
	}
}
