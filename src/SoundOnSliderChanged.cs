/*
 * Plays a UI sound over and over while the sibling Slider keeps changing. Each value change
 * restarts a 0.3 s countdown, measured in unscaled time so pausing the game does not stop it.
 * While the countdown runs, Update plays the sound each time the play timer drops below zero, then
 * resets the timer to 0.25 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SoundOnSliderChanged : MonoBehaviour {
    private float changeCountdown;
    private float playSoundTimer;

    private float sliderChangedInterval = 0.3f;
    private float playSoundInterval = 0.25f;

	void Awake()
    {
        Slider slider = GetComponent<Slider>();

        playSoundTimer = 1.0f;
        slider.onValueChanged.AddListener(SliderChanged);
    }
	
    void Update()
    {
        changeCountdown -= Time.unscaledDeltaTime;

        if (changeCountdown > 0.0f)
	    {
	        if (playSoundTimer < 0.0f)
            {
                SoundManager.PlaySFX(AudioEffectType.UI_UNSELECT1, 1f);
                playSoundTimer = playSoundInterval;
            }
            else
            {
                playSoundTimer -= Time.unscaledDeltaTime;
            }
	    }
    }

    public void SliderChanged(float newValue)
    {
        // If the countdown has already run out, the timer is set to zero, so the first sound comes
        // within a couple of frames instead of after a full interval.
        if (changeCountdown < 0.0f)
        {
            playSoundTimer = 0.0f;
        }

        changeCountdown = sliderChangedInterval;
    }
}
