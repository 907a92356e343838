/*
 * Covers the screen during scene loads. show picks a tip, starts a loop that prints the checker's
 * percent and cycles sprite frames, and fades the block-out image to opaque. hide stops those and
 * fades the image back out, then turns it off. Fades run on unscaled time over half a second, so
 * they keep going when Time.timeScale is zero. The stored coroutine fields stop a second show or
 * hide from starting a fade that is already started, until the opposite call clears the field.
 */
using System.Collections;
using Secure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Renromex.Framework.Utils
{
	public class TransitionScreen : MonoBehaviour
	{
		private IEnumerator _checkLoading;

		public Image blockOutImage;

		private float _time;
		private IEnumerator _fadeIn;
		private IEnumerator _fadeOut;

		public TextMeshProUGUI loadingDisplay;
		public TextMeshProUGUI tipTxt;
		public Image displayContainer;
		public Sprite[] animations;
		private int _index = 0;

		private float _fadingInterval = 0.5f;

		private void Awake()
		{
			blockOutImage.gameObject.SetActive(false);
		}

		public IEnumerator show(SceneLoadProgressChecker checker)
		{
			//set Tip
			tipTxt.text = string.Empty;
			if (DataAsset.Instance != null && PlayerProfile.Instantiated)
			{
				var tips = DataAsset.Instance.def.GetUnlockedTips((int)PlayerProfile.Instance.lordLevel);
				// Integer Random.Range excludes the upper bound, so any index from 0 to Count-1
				// can be chosen; the list must not be empty.
				var tip = tips[Random.Range(0, tips.Count)];
				tipTxt.text = Localization.Instance.GetText("TransitionScreen.Tip") + ": " + tip.TipString;
			}

			if (_fadeIn != null)
			{
				StopCoroutine(_fadeIn);
				_fadeIn = null;
			}

			// Progress updates left running by a load that was replaced restart on the new checker.
			if (_checkLoading != null)
			{
				StopCoroutine(_checkLoading);
			}
			_checkLoading = checkLoading(checker);
			StartCoroutine(_checkLoading);

			// _fadeOut is cleared only by hide, so showing again while already covered skips the
			// fade.
			if (_fadeOut == null)
			{
				_fadeOut = fadeOut();
				yield return StartCoroutine(_fadeOut);
			}
		}

		private IEnumerator fadeOut()
		{
			_time = 0f;
			loadingDisplay.gameObject.SetActive(false);
			displayContainer.gameObject.SetActive(false);
			tipTxt.gameObject.SetActive(false);

			if (blockOutImage != null)
			{
				blockOutImage.gameObject.SetActive(true);

				Color c = blockOutImage.color;

				c.a = 0f;
				blockOutImage.color = c;

				while (_time < _fadingInterval)
				{
					// Alpha rises linearly, so 0.25 s into the 0.5 s interval it is 0.5; the
					// assignment after the loop pins it to exactly 1.
					c.a = _time / _fadingInterval;
					blockOutImage.color = c;
					_time += Time.unscaledDeltaTime;
					yield return null;
				}

				c.a = 1f;
				blockOutImage.color = c;
			}

			loadingDisplay.gameObject.SetActive(true);
			displayContainer.gameObject.SetActive(true);
			tipTxt.gameObject.SetActive(true);
		}

		public IEnumerator hide()
		{
			if (_fadeOut != null)
			{
				StopCoroutine(_fadeOut);
				_fadeOut = null;
			}

			if (_checkLoading != null)
			{
				StopCoroutine(_checkLoading);
				_checkLoading = null;
			}

			if (_fadeIn == null)
			{
				_fadeIn = fadeIn();
				yield return StartCoroutine(_fadeIn);
			}
		}

		private IEnumerator fadeIn()
		{
			_time = 0f;

			loadingDisplay.gameObject.SetActive(false);
			displayContainer.gameObject.SetActive(false);
			tipTxt.gameObject.SetActive(false);

			if (blockOutImage != null)
			{
				Color c = blockOutImage.color;

				c.a = 1f;
				blockOutImage.color = c;

				while (_time < _fadingInterval)
				{
					c.a = 1f - _time / _fadingInterval;
					blockOutImage.color = c;
					_time += Time.unscaledDeltaTime;
					yield return null;
				}

				c.a = 0f;
				blockOutImage.color = c;

				blockOutImage.gameObject.SetActive(false);
			}
		}

		protected virtual IEnumerator checkLoading(SceneLoadProgressChecker checker)
		{
			while (true)
			{
				if (checker != null)
				{
					// A progress of 0.734 shows as 73%, because the cast truncates.
					loadingDisplay.text = Localization.Instance.GetFormatedText("TransitionScreen.Loading", "Percent", ((int)(checker.getProgress() * 100f)).ToString() + "%");
				}
				else
				{
					loadingDisplay.text = Localization.Instance.GetFormatedText("TransitionScreen.Loading", "Percent", "100%");
				}

				// animations needs at least one sprite; frames advance about 30 times a second and
				// wrap back to the first.
				displayContainer.sprite = animations[_index];
				_index++;
				if (_index >= animations.Length)
					_index = 0;


				yield return new WaitForSeconds(0.033f);
			}
		}
	}
}
