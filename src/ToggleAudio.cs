/*
 * Plays the configured click effect at the configured volume each time the sibling Toggle changes,
 * whether on or off. It subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToggleAudio : MonoBehaviour
{
	private Toggle toggle;

	public AudioEffectType clickAudio = AudioEffectType.UI_CLICK3;
	public float clickVolume = 1.0f;

	public void Awake()
	{
		toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(OnValueChanged);
	}

	public void OnDestroy()
	{
		toggle.onValueChanged.RemoveListener(OnValueChanged);
	}

	public void OnValueChanged(bool isOn)
	{
		SoundManager.PlaySFX(clickAudio, clickVolume);
	}
}
