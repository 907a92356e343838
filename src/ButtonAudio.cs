/*
 * Plays a configurable click sound through SoundManager whenever the Button on the same GameObject
 * is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAudio : MonoBehaviour
{
    private Button button;
    public AudioEffectType clickAudio = AudioEffectType.UI_CLICK1;
    public float clickVolume = 1f;

    public void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClick);
    }

    public void OnDestroy()
    {
        // Removes the listener added in Awake, so the Button keeps no reference to this destroyed
        // component.
        button.onClick.RemoveListener(OnButtonClick);
    }

    public void OnButtonClick()
    {
        SoundManager.PlaySFX(clickAudio, clickVolume);
    }
}
