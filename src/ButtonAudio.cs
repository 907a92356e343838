using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Click sound and volume for a button, with full volume (1) as the default.
/// </summary>
public class ButtonAudio : MonoBehaviour
{
    private Button button;
    public AudioEffectType clickAudio = AudioEffectType.UI_CLICK1;
    public float clickVolume = 1f;

    public void Awake()
    {
    }

    public void OnDestroy()
    {
    }

    public void OnButtonClick()
    {
    }
}
